/*
 * Owns the menu and play cameras. Each one is built from Resources the first time its mode is
 * entered and is reused afterwards. Entering a mode deactivates the other camera, activates and
 * re-initializes the current one, then reapplies the post-effects setting. Fullscreen effect quads
 * under each camera, inactive ones included, are gathered into one shared list that UpdatePostFX
 * switches on or off together with each camera's own post FX.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraManager : Manager<CameraManager>
{
	#region Properties
	public static MenuCamera menuCamera { get { return Instance.m_menuCamera; } }
	public static PlayCamera playCamera { get { return Instance.m_playCamera; } }

	#endregion

	MenuCamera m_menuCamera;
	PlayCamera m_playCamera;

	bool m_postFXEnabled = true;
	List<FullscreenEffectQuad> m_quadPostEffects = new List<FullscreenEffectQuad>();

	protected override void Initialize()
	{
		EventManager.AddListener( EventCollection.EnterMenuMode, SetupMenuCameras );
		EventManager.AddListener( EventCollection.EnterPlayMode, SetupPlayCamera );
		EventManager.AddListener( EventCollection.Input_Settings_TogglePostFX, TogglePostFX );

		// Any saved level above 0 counts as enabled; TogglePostFX writes back only 1 or 0.
		m_postFXEnabled = SaveManager.Settings.Current.postFXLevel > 0;
	}

	void SetupMenuCameras()
	{
		if( m_playCamera != null )
		{
			m_playCamera.gameObject.SetActive( false );
		}

		if( m_menuCamera == null )
		{
			m_menuCamera = LoadCamera<MenuCamera>( ResourceCollection.Cameras.MenuCamera );
			// Quads are collected only when the camera is first loaded, so repeated mode switches
			// add no duplicates to the list.
			m_quadPostEffects.AddRange( m_menuCamera.GetComponentsInChildren<FullscreenEffectQuad>( true ) );
		}

		m_menuCamera.gameObject.SetActive( true );
		m_menuCamera.Initialize();
		UpdatePostFX();
	}

	void SetupPlayCamera()
	{
		if( m_menuCamera != null )
		{
			m_menuCamera.gameObject.SetActive( false );
		}

		if( m_playCamera == null )
		{
			m_playCamera = LoadCamera<PlayCamera>( ResourceCollection.Cameras.PlayCamera );
			m_quadPostEffects.AddRange( m_playCamera.GetComponentsInChildren<FullscreenEffectQuad>( true ) );
		}

		m_playCamera.gameObject.SetActive( true );
		m_playCamera.Initialize();
		UpdatePostFX();
	}

	/// <summary>
	/// Instantiates the prefab at the path and returns its T component, or null if the instance has
	/// none.
	/// </summary>
	T LoadCamera<T>( string path ) where T : Component
	{
		GameObject camGO = Resources.Load<GameObject>( path );
		GameObject camInstance = GameObject.Instantiate( camGO );
		return camInstance.GetComponent<T>();
	}

	void TogglePostFX()
	{
		m_postFXEnabled = !m_postFXEnabled;

		SaveManager.Settings.Current.postFXLevel = m_postFXEnabled ? 1 : 0;

		UpdatePostFX();
	}

	void UpdatePostFX()
	{
		for( int i = 0; i < m_quadPostEffects.Count; i++ )
		{
			m_quadPostEffects[i].SetActive( m_postFXEnabled );
		}

		if( m_menuCamera != null )
		{
			m_menuCamera.SetPostFX( m_postFXEnabled );
		}

		if( m_playCamera != null )
		{
			m_playCamera.SetPostFX( m_postFXEnabled );
		}
	}
}
