/*
 * Fills a sibling Text component with the localized string for an upper-cased key and refreshes it
 * on every ChangeLanguage event. Initialize normalizes the key, fills the text and subscribes;
 * Start calls it, and SetID changes the key later.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedLabel : MonoBehaviour, ILocalizable
{
    [SerializeField]
    private string m_locaKeyString = string.Empty;

    private Text m_text;

    private bool m_initialized;

    public void SetID(string locaKey)
    {
        m_locaKeyString = locaKey.ToUpper();
        UpdateLabel();
    }

	void Start () 
    {
        Initialize();
    }

    public void Initialize()
    {
        if (m_initialized)
        {
            return;
        }

        m_locaKeyString = m_locaKeyString.ToUpper();
        UpdateLabel();
		
        EventManager.AddListener(EventCollection.ChangeLanguage, UpdateLabel);
    }

    void OnDestroy()
    {
        EventManager.RemoveListener(EventCollection.ChangeLanguage, UpdateLabel);
    }

    public void UpdateLabel()
    {
        // The Text is fetched lazily, so SetID can update the label before Start has run.
        if (m_text == null)
        {
            m_text = GetComponent<Text>();
        }

        m_text.text = LocalizationManager.GetLocalizedString(m_locaKeyString);
    }
}
