/*
 * Loads the settings parameter once, at construction; if nothing usable is stored, it creates
 * defaults and saves them straight away. Save writes the current object back under the settings
 * key.
 */
using Helper;

namespace SaveGame
{
	public class SettingsSaver : BaseSave
	{
		public const string c_settingsKey = "usr_settings";
		private SettingsParameter m_settingsParameter;

		public SettingsSaver ()
		{
			var data = LoadData (c_settingsKey);
			m_settingsParameter = CreateParameter<SettingsParameter> (data);
			if(m_settingsParameter == null)
			{
				CreateNew ();
			}
		}

		public void Save()
		{
			// config -> String
			string data = Params2String (m_settingsParameter);

            SaveData (c_settingsKey, data);
		}

		public SettingsParameter Current
		{
			get {
				return m_settingsParameter;
			}
		}
		
		private void CreateNew()
		{
			// Guards against replacing settings that were loaded; the constructor calls this only
			// when loading returned null.
			if (m_settingsParameter != null) 
			{
				throw new System.ApplicationException ("Cannot create new settings. Settings already exist.");
			}
			m_settingsParameter = new SettingsParameter (true);
			
			Save ();
		}
	}
}
