/*
 * Lazily created singleton that owns the settings, vehicle, driver and track savers and exposes
 * them as static properties. The first property access runs the constructor, which also stamps the
 * loaded settings with the current version. IsVersionUpgrade and CheckVersionUpgrade read
 * s_instance directly, so a property must have been accessed before either is called.
 */
using UnityEngine;
using Helper;

public class SaveManager
{
	private static SaveManager s_instance;

	private SaveGame.SettingsSaver m_settings;
	private SaveGame.VehicleSaver m_vehicle;
    private SaveGame.DriverSaver m_driver;
	private SaveGame.TrackSaver m_track;

    private bool m_isVersionUpgrade;
	/// <summary>
	/// Both stay -1 until CheckVersionUpgrade stores the previous version.
	/// </summary>
	private int m_previousMainVersion = -1;
	private int m_previousSubVersion = -1;

    private SaveManager()
    {
        // s_instance is set before the savers are built, so GetInstance can return it even though
        // the result of its new expression is discarded.
        s_instance = this;
		m_settings = new SaveGame.SettingsSaver();
        m_vehicle = new	SaveGame.VehicleSaver();
        m_driver = new SaveGame.DriverSaver();
		m_track = new SaveGame.TrackSaver();

		// SettingsSaver loads or creates its parameter in its own constructor, so Current is
		// already set by this point.
		m_settings.Current.UpdateVersionToCurrent();
    }

    private static SaveManager GetInstance() {
        if(null == s_instance) {
            new SaveManager();
        }
        return s_instance;
    }

    /// <summary>
    /// Returns what the last CheckVersionUpgrade call stored; before any such call this gives -1,
    /// -1 and false.
    /// </summary>
    public static bool IsVersionUpgrade(out int main, out int sub) 
	{
        main = s_instance.m_previousMainVersion;
        sub = s_instance.m_previousSubVersion;
        return s_instance.m_isVersionUpgrade;
    }

    public static void CheckVersionUpgrade(int previousMainVersion, int previousSubVersion) 
	{
        s_instance.m_previousMainVersion = previousMainVersion;
        s_instance.m_previousSubVersion = previousSubVersion;

        // Upgrade when previousMainVersion is lower than current (eg 1.0.0 < 1.1.0) or
        // previousSubVersion is lower (eg 1.0.0 < 1.0.1) than the current version
        s_instance.m_isVersionUpgrade = s_instance.m_previousMainVersion < Version.MajorRelease
            || (s_instance.m_previousMainVersion == Version.MajorRelease 
                && s_instance.m_previousSubVersion < Version.PatchLevel);

        // With a current version of 1.2, a previous 1.1 or 0.9 counts as an upgrade while 1.2 or
        // 2.0 does not, and only an upgrade is logged.
        if (s_instance.m_isVersionUpgrade) {
			var builder = Strings.GetStringBuilder();
			builder.Append ("Version upgrade ");
			builder.Append (s_instance.m_previousMainVersion).Append (".").Append (s_instance.m_previousSubVersion).Append (" -> ");
			builder.Append (Version.MajorRelease).Append (".").Append (Version.PatchLevel).Append (" - Checking for compatibility...");
			
            Debug.Log (Strings.GetResultAndReleaseStringBuilder());
        }
    }

    public static SaveGame.SettingsSaver Settings
    {
        get { return GetInstance().m_settings; }
    }

    public static SaveGame.VehicleSaver Vehicle
    {
        get { return GetInstance().m_vehicle; }
    }

    public static SaveGame.DriverSaver Driver
    {
        get { return GetInstance().m_driver; }
    }

	public static SaveGame.TrackSaver Tracks
	{
		get { return GetInstance().m_track; }
	}
}
