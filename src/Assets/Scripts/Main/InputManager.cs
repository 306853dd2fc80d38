/*
 * Picks and hosts the active input method, one of touch/mouse, controller or debug, each built
 * from a prefab in Resources. Initialize restores the saved mode, instantiates the Rewired input
 * manager and, once an EventSystem exists, attaches a Rewired UI input module to it.
 * SetInputMethod destroys the previous method, creates the new one for player 0, saves the mode
 * and raises InputMethod_HasChanged. The settings toggle event flips between controller and
 * touch/mouse and pauses input briefly.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Rewired;
using Rewired.Integration.UnityUI;
using UnityEngine.EventSystems;

public class InputManager : Manager<InputManager>
{
	#region Properties
	
	public static InputType inputType { get { return Instance.m_currentInputType; } }
	public static InputMethod input { get { return Instance.m_currentInputMethod; } }

	#endregion

	InputType m_currentInputType;
	InputMethod m_currentInputMethod;

	bool m_initialized;

	public enum InputType
	{
		TouchOrMouse,
		/// <summary>
		/// Direct shares its value with TouchOrMouse, so the switch statements only need the
		/// TouchOrMouse case.
		/// </summary>
		Direct = TouchOrMouse,
		Controller,
		Debug
	}

	protected override void Initialize()
	{
		m_currentInputType = SaveManager.Settings.Current.input_Mode;

		StartCoroutine( LoadRewiredInputManager() );

		SetInputMethod( m_currentInputType );

		EventManager.AddListener( EventCollection.Input_Settings_ToggleInput, SwitchToNextInputMethod );

		m_initialized = true;
	}

	IEnumerator LoadRewiredInputManager()
	{
		GameObject rwim = Resources.Load<GameObject>( ResourceCollection.Input.RewiredInputManager );
		Instantiate( rwim ); // we don't need it's reference, no!

		EventSystem eventSystem = null;
		// The EventSystem may not exist yet, so the search repeats once per frame until it is
		// found.
		while( eventSystem == null )
		{
			eventSystem = FindObjectOfType<EventSystem>();
			yield return null;
		}
		RewiredStandaloneInputModule inputModule = eventSystem.gameObject.AddComponent<RewiredStandaloneInputModule>();

		inputModule.repeatDelay =1f;
	}

	void SetInputMethod( InputType inputType )
	{
		// Skips reloading when the type is unchanged and a method already exists. During
		// Initialize, m_currentInputType already holds the saved value, so only the null method
		// lets that first call through.
		if( inputType == m_currentInputType && m_currentInputMethod != null )
		{
			return;
		}

		if( m_currentInputMethod != null )
		{
			m_currentInputMethod.Destroy();
		}

		string inputPath = null;

		switch( inputType )
		{
			case InputType.TouchOrMouse:
				inputPath = ResourceCollection.Input.UI;
				break;
			case InputType.Controller:
				inputPath = ResourceCollection.Input.Controller;
				break;
			case InputType.Debug:
				inputPath = ResourceCollection.Input.Debug;
				break;
			default:
				Debug.LogError( "Unsupported input method in InputManager: " + inputType );
				break;
		}

		GameObject inputMethodGO = Resources.Load<GameObject>( inputPath );
		GameObject go = Instantiate( inputMethodGO );
		m_currentInputMethod = go.GetComponent<InputMethod>();
		int playerID = 0;
		m_currentInputMethod.Initialize( playerID );

		m_currentInputType = inputType;
		SaveManager.Settings.Current.input_Mode = m_currentInputType;
		EventManager.TriggerEvent( EventCollection.InputMethod_HasChanged );
	}

	void SwitchToNextInputMethod()
	{
		// Debug has no case, so toggling from Debug keeps the current method but still pauses and
		// resumes input.
		switch( m_currentInputType )
		{
			case InputType.Controller:
				SetInputMethod( InputType.TouchOrMouse );
				break;
			case InputType.TouchOrMouse:
				SetInputMethod( InputType.Controller );
				break;
		}

		Console.LogDebug( "Switched input mode to: " + m_currentInputType, ConsoleCategory.Input );

		// Input is paused now, and GameTime.CallDelayed resumes it after a delay of 1.
		EventManager.TriggerEvent( EventCollection.Input_Pause );
		GameTime.CallDelayed( () =>
		{
			EventManager.TriggerEvent( EventCollection.Input_ResumeFromPause );
		}, 1 );
	}
}
