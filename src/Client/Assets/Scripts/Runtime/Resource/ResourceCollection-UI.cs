using UnityEngine;

namespace ResourceCollection
{
	namespace UI
	{
		//================================================================
		/**
		* @class ResourceCollection-UI-Base
		* @brief Sub-collection of Resource directories residing in the "/Resources/GUI/" path.
		* 
		* Acts as the parent to the Screens collection.
		*/
		//================================================================
		public static class Base
		{
			/// <summary>
			/// Each path is this prefix plus an asset name, e.g. "GUI/UI".
			/// </summary>
			const string m_prefix = "GUI/";
			public static string MasterUI
			{
				get { return m_prefix + "UI"; }
			}
		}
		//================================================================
		/**
		* @class ResourceCollection-UI-Screens
		* @brief Sub-collection of Resource directories residing in the "/Resources/GUI/Screens" path.
		* 
		* Acts as a storage of all Screen prefab GameObjects.
		*/
		//================================================================
		public class Screens
		{
			/// <summary>
			/// E.g. SplashScreen resolves to "GUI/Screens/SplashScreen".
			/// </summary>
			const string m_prefix = "GUI/Screens/";
			public static string SplashScreen { get { return m_prefix + "SplashScreen"; } }
			public static string MainMenuScreen {get { return m_prefix + "MainMenuScreen"; } }
			public static string RouteScreen { get { return m_prefix + "RouteScreen"; } }
			public static string WorkshopScreen { get { return m_prefix + "WorkshopScreen"; } }
			public static string SettingsScreen { get { return m_prefix + "SettingsScreen"; } }
			public static string PlayScreen { get { return m_prefix + "PlayScreen"; } }
			public static string PauseScreen { get { return m_prefix + "PauseScreen"; } }
		}
	}
}
