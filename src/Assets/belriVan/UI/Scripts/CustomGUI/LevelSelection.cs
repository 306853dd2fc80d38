/*
 * Holds one serialized GameObject reference and has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour 
{
    [SerializeField]
    private GameObject m_levelSelectionButton;
}
