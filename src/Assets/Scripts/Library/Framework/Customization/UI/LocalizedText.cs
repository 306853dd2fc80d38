/*
 * Shows a UI Text whose string comes from the localization table for an upper-cased key. The text
 * is refreshed whenever the ChangeLanguage event fires, and SetID swaps the key and redraws at
 * once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : Text, ILocalizable
{
    [SerializeField]
    private string m_locaKeyString = string.Empty;


    public void SetID(string locaKey)
    {
        m_locaKeyString = locaKey.ToUpper();
        UpdateLanguage();
    }



    new private void Start()
    {
        SetID(m_locaKeyString);

        // Subscribing only while playing means an edit-mode Start just refreshes the text.
        if (Application.isPlaying)
        {
            EventManager.AddListener(EventCollection.ChangeLanguage, UpdateLanguage);
        }
    }

    new private void OnDestroy()
    {
        EventManager.RemoveListener(EventCollection.ChangeLanguage, UpdateLanguage);
    }

    public void UpdateLanguage()
    {
        text = LocalizationManager.GetLocalizedString(m_locaKeyString);
    }
}
