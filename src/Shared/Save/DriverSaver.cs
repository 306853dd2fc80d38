/*
 * Stores a single DriverParameter in PlayerPrefs under a fixed key, turning it into text and back
 * through BaseSave.
 */
using UnityEngine;

namespace SaveGame
{
	public class DriverSaver : BaseSave
	{
		private const string c_driverKey = "usr_driver";
		private bool m_initialized;
		public DriverSaver ()
		{
		}
		
		public void Save(DriverParameter parameter)
		{
			Initialize();
			
			// config -> String
			string data = Params2String (parameter);
			SaveData (c_driverKey, data);
		}
		
		public DriverParameter Load()
		{
			Initialize();
			
			// get data
			string data = LoadData (c_driverKey);
			
			// string -> config
			return CreateParameter<DriverParameter> (data);
		}

		/// <summary>
		/// This only sets m_initialized; no other setup happens here.
		/// </summary>
		private void Initialize()
		{
			if(!m_initialized)
			{
				m_initialized = true;
			}
		}
	}
}
