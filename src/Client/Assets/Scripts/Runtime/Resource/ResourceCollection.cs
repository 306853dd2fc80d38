using UnityEngine;

namespace ResourceCollection
{
	//================================================================
	/**
	* @class ResourceCollection-StateMachine
	* @brief Sub-collection of Resource directories residing in the "/Resources/StateMachine/" path.
	*
	*/
	//================================================================
	public static class StateMachine
	{
		/// <summary>
		/// Paths are relative to the Resources root; GameStates gives "StateMachine/GameStates".
		/// </summary>
		const string m_prefix = "StateMachine/";
		public static string GameStates
		{
			get { return m_prefix + "GameStates"; }
		}
	}

	//================================================================
	/**
	* @class ResourceCollection-Routes
	* @brief Sub-collection of Resource directories residing in the "/Resources/Routes/" path.
	*
	* This sub-collection stores custom route configurations.
	*/
	//================================================================
	public static class Routes
	{
		/// <summary>
		/// No trailing slash here. Preview adds the separator itself.
		/// </summary>
		public static string All
		{
			get {return "Routes"; }
		}
		/// <summary>
		/// Preview("A") gives "Routes/A". A null or empty name yields "Routes/", which is the
		/// folder rather than a single route.
		/// </summary>
		public static string Preview(string name)
		{
			return All + "/" + name;
		}
	}
	//================================================================
	/**
	* @class ResourceCollection-Input
	* @brief Sub-collection of Resource directories residing in the "/Resources/Input/" path.
	* 
	* Acts as a storage of all InputMethod prefab GameObjects.
	*/
	//================================================================
	public static class Input
	{
		/// <summary>
		/// Each input prefab path is this prefix plus the prefab name, e.g. "Input/InputDebug".
		/// </summary>
		const string m_prefix = "Input/";
		public static string RewiredInputManager
		{
			get { return m_prefix + "RewiredInputManager"; }
		}
		public static string UI { get { return m_prefix + "InputUI"; } }
		public static string Controller { get { return m_prefix + "InputController"; } }
		public static string Debug { get { return m_prefix + "InputDebug"; } }
	}

	//================================================================
	/**
	* @class ResourceCollection-Cameras
	* @brief Sub-collection of Resource directories residing in the "/Resources/Cameras/" path.
	* 
	* Acts as a storage of all CameraBehaviour prefab GameObjects.
	*/
	//================================================================
    public static class Cameras
    {
		private const string m_prefix = "Cameras/";
        public static string MenuCamera { get { return m_prefix + "MenuCamera"; } }
		public static string PlayCamera { get { return m_prefix + "PlayCamera"; } }
    }

	//================================================================
	/**
	* @class ResourceCollection-Players
	* @brief Sub-collection of Resource directories residing in the "/Resources/Prefabs/" path.
	*
	* Acts as a storage of all Player object prefab GameObjects.
	*/
	//================================================================
	public static class Players
	{
		private const string m_prefix = "Prefabs/";
		/// <summary>
		/// The property names differ from the prefab names. Player loads "Prefabs/Bike" and Ragdoll
		/// loads "Prefabs/RagDoll".
		/// </summary>
		public static string Player { get { return m_prefix + "Bike"; } }
		public static string Ragdoll { get { return m_prefix + "RagDoll"; } }
	}
	public static class Misc
	{
		public static string AudioMixer
		{ 
			// Full path written out, with no shared prefix constant.
			get { return "Audio/AudioMixerGroups"; }
		}
	}
}
