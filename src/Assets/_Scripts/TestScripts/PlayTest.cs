/*
 * Adds a Game in editor test mode when the scene has none, then removes this component.
 */
using UnityEngine;

public class PlayTest : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        if (FindObjectOfType<Game>() == null)
        {
            gameObject.AddComponent<Game>().SetEditorTestMode();
        }
        Destroy(this);
    }
}
