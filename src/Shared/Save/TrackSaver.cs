/*
 * Keeps a cache of one SectionParameter per track name, loading each one lazily from PlayerPrefs
 * under the key prefix plus the track name. It writes one cached entry or all of them back when
 * asked. The current track is the one named by PlayManager.track.name.
 */
using System.Collections.Generic;

namespace SaveGame
{
	public class TrackSaver : BaseSave
	{
		private const string c_settingsKey = "track_settings_";
		private Dictionary<string, SectionParameter> m_sectionParameters = new Dictionary<string, SectionParameter> ();

		public TrackSaver ()
		{
		}
		
		public void SaveAll()
		{
			foreach(KeyValuePair<string, SectionParameter> entry in m_sectionParameters)
			{
				Save (entry.Key, entry.Value);
			}
		}
		
		public void SaveCurrentSectionParameter()
		{
			// Goes through GetSectionParameter, so a track that is not yet cached is loaded, or
			// given defaults, and cached before it is saved.
			var currentKey = PlayManager.track.name;
			// config -> String
			Save (currentKey, GetSectionParameter (currentKey));
		}
		
		
		private void Save(string trackName, SectionParameter content)
		{
			// config -> String
			string data = Params2String (content);

			SaveData (c_settingsKey + trackName, data);
		}
		
		private SectionParameter Load(string trackName)
		{
			string data = LoadData (c_settingsKey + trackName);
			// With no stored data, fresh defaults are returned; they are cached but not written
			// until one of the save methods runs.
			if(string.IsNullOrEmpty(data))
			{
				return new SectionParameter(true);
			}
			return CreateParameter<SectionParameter> (data);
		}
		
		public SectionParameter GetCurrentSectionParameter()
		{
			return GetSectionParameter (PlayManager.track.name);
		}
		
		public SectionParameter GetSectionParameter(string trackName)
		{
			if(m_sectionParameters.ContainsKey(trackName))
			{
				return m_sectionParameters [trackName];
			}
			// Each track is loaded at most once, and later changes to the returned object live
			// only in the cache until saved.
			var values = Load(trackName);
			m_sectionParameters.Add (trackName, values);
			return values;
		}
	}
}
