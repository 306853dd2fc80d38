/*
 * Keeps Unity's quality level and the saved settings in step. At start the saved level is applied.
 * Increase and decrease events then step the level through QualitySettings. Every change stores
 * the resulting level and its display name, then raises QualityLevel_HasChanged.
 */
using UnityEngine;

/// <summary>
/// Manages the current quality settings and their initialization.
/// </summary>
public class QualityManager : Manager<QualityManager>
{
    private string m_currentLevelName = "initial";

    //INTERFACE
    public static string currentLevelName { get { return Instance.m_currentLevelName; } }

    /// <summary>
    /// Level used for new default settings: 3, named "Good" by GetNameForLevel. Each read also
    /// writes a log message.
    /// </summary>
    public static int defaultLevel
    {
        get
        {
            Debug.Log("Add defaultQuality selector here... based on platform/hardware.");

            //For now, we just take 3 as default.
            return 3;
        }
    }

    //---------------------------
    protected override void Initialize()
    {
        // The saved level is applied first, so UpdateQualityLevel reads back the level Unity
        // actually uses.
        QualitySettings.SetQualityLevel(SaveManager.Settings.Current.qualityLevel);
        UpdateQualityLevel();

        EventManager.AddListener(EventCollection.QualityLevel_Increase, IncreaseQuality);
        EventManager.AddListener(EventCollection.QualityLevel_Decrease, DecreaseQuality);
    }
    private void IncreaseQuality()
    {
        // The argument true also applies the expensive changes; the new level is then read back
        // from Unity.
        QualitySettings.IncreaseLevel(true);
        UpdateQualityLevel();

        EventManager.TriggerEvent(EventCollection.QualityLevel_HasChanged);
    }
    private void DecreaseQuality()
    {
        QualitySettings.DecreaseLevel(true);
        UpdateQualityLevel();

        EventManager.TriggerEvent(EventCollection.QualityLevel_HasChanged);
    }
    private void UpdateQualityLevel()
    {
        int level = QualitySettings.GetQualityLevel();
        m_currentLevelName = GetNameForLevel(level);
        // Writing through the settings setter also saves the settings immediately.
        SaveManager.Settings.Current.qualityLevel = level;
    }
    /// <summary>
    /// Maps levels 0 to 5 to display names; any other value, such as 6 or -1, gives "unknown".
    /// </summary>
    private string GetNameForLevel(int level)
    {
        switch (level)
        {
            case 0:
                return "Fastest";
            case 1:
                return "Fast";
            case 2:
                return "Simple";
            case 3:
                return "Good";
            case 4:
                return "Beautiful";
            case 5:
                return "Fantastic";
            default:
                return "unknown";
        }
    }
}
