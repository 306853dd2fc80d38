/*
 * One row of the part switcher: a label for the part type, a label for the current part, and next
 * and previous buttons.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class PartsSwitcherRow : MonoBehaviour 
{
    [SerializeField]
    private LocalizedLabel m_typeLabel; 
    [SerializeField]
    private LocalizedLabel m_partLabel;

    [SerializeField]
    private Button m_nextButton;
    [SerializeField]
    private Button m_prevButton;

	public void Initialize(string titleKey) 
    {
        m_typeLabel.SetID(titleKey);
    }

    public void UpdatePartName(string partKey)
    {
        m_partLabel.SetID(partKey);
    }

    public UnityAction OnNextButton
    {
        set
        {
            // Each assignment adds another click listener rather than replacing the old one.
            m_nextButton.onClick.AddListener(value);
        }
    }


    public UnityAction OnPrevButton
    {
        set
        {
            m_prevButton.onClick.AddListener(value);
        }
    }
}
