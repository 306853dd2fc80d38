/*
 * Application settings whose public setters mark the object dirty and save the settings file at
 * once. The stored version is compared with the running one by SaveManager on Initialize. When an
 * upgrade is reported, CheckCompatibility migrates fields from older versions.
 * UpdateVersionToCurrent stamps the current version and saves.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// Handles various application parameter (keyboard layout, quality level, ...)
/// </summary>
public class SettingsParameter : BaseParameter
{
    //data
    private int inMode;
    private int inUIMode;
    private Vector3 pos; //camera position in route view
    private int lang; //language
    private int qLevel;
    private int postFX;
    private int mainVn;
    private int subVn;

    //general
    public SettingsParameter()
    {
    }
    public SettingsParameter(bool applyDefaultValues)
    {
        if (applyDefaultValues)
        {
            // Defaults used when no settings exist. The quality default comes from
            // QualityManager.defaultLevel, and post effects are on.
            SetDefaultInput();
            inUIMode = (int)InputMethod_UI.UIControlMode.DirectClick;
            pos = Vector3.zero;
            lang = (int)LocalizationManager.Language.en;
            qLevel = QualityManager.defaultLevel;
            postFX = (int)Flag.yes;
            mainVn = 0;
            subVn = 0;
        }
    }

    //interface
    public InputManager.InputType input_Mode
    {
        get { return (InputManager.InputType)inMode; }
        // Every setter saves right away, so a single change reaches the save data without a
        // separate call.
        set { inMode = (int)value; FlagAsDirty(); Save(); }
    }

    public InputMethod_UI.UIControlMode inputUI_Mode
    {
        get { return (InputMethod_UI.UIControlMode)inUIMode; }
        set { inUIMode = (int)value; FlagAsDirty(); Save(); }
    }
    public Vector3 position
    {
        get { return pos; }
        set { pos = value; FlagAsDirty(); Save(); }
    }

    public int language
    {
        get { return lang; }
        set { lang = value; FlagAsDirty(); Save(); }
    }

    public int qualityLevel
    {
        get { return qLevel; }
        set { qLevel = value; FlagAsDirty(); Save(); }
    }

    public int postFXLevel
    {
        get { return postFX; }
        set { postFX = value; FlagAsDirty(); Save(); }
    }

    /// <summary>
    /// Read-only here; only UpdateVersionToCurrent changes the stored version.
    /// </summary>
    public int mainVersion
    {
        get { return mainVn; }
    }

    public int subVersion
    {
        get { return subVn; }
    }

    private void SetDefaultInput()
    {
        inMode = (int)InputManager.InputType.Direct;
    }
    /// <summary>
    /// Hands the stored version to SaveManager, which decides whether an upgrade occurred.
    /// </summary>
    public override void Initialize()
    {
        SaveManager.CheckVersionUpgrade(mainVn, subVn);
    }

    /// <summary>
    /// Records the running version in the stored fields.
    /// </summary>
    public void UpdateVersionToCurrent()
    {
        mainVn = Version.MajorRelease;
        subVn = Version.PatchLevel;
        Save();
    }

    private void Save()
    {
        SaveManager.Settings.Save();
    }

    protected override void CheckCompatibility(int prevMain, int prevSub)
    {
        StringBuilder sb = Helper.Strings.GetStringBuilder();
        sb.Append("Upgrading user settings:\n");

        // Migrates only settings from versions 0.0 to 0.4. For example, a previous version of 0.3
        // migrates, while 0.5 or 1.2 do not.
        if (prevMain == 0 && prevSub < 5)
        {
            sb.Append("Input mode parameter meaning has changed -> inMode is now platform dependent inputMode, not touch specific.");

            // The old inMode value meant the UI control mode, so it moves to inUIMode and inMode
            // takes the default input type.
            inUIMode = inMode;
            SetDefaultInput();
        }

        Console.LogDebug(Helper.Strings.GetResultAndReleaseStringBuilder(), ConsoleCategory.Database);
    }
}
