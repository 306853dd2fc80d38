/*
 * Route overview state. On entry it zooms the menu camera in and shows the route screen. A track
 * section click then sets the play trigger, and main-menu or back input sets the menu trigger. On
 * exit it removes those listeners and hides the screen.
 */
using UnityEngine;

public class State_Menu_RouteOverview : State_Menu_Base {
	
	private int hash_EnterFromPlayMode = Animator.StringToHash ("PlayMode -> RouteOverview");

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// if transitioned back from playMode, trigger event to indicate menuMode
		int transitionHash = GetTransitionHash (layerIndex);
		// StateMachine_Menu.OnEnter raises the same event on sub-machine entry; here it is raised
		// for the path back from play mode.
		if (transitionHash == hash_EnterFromPlayMode)  {
			EventManager.TriggerEvent (EventCollection.EnterMenuMode);
		}

		EventManager.AddListener (EventCollection.OnTrackSectionClicked, OnPlaySection);
		EventManager.AddListener (EventCollection.Input_EnterMainMenu, OnBackToMainMenu);
		// Back and main-menu input share one handler, so either sets the menu trigger.
		EventManager.AddListener (EventCollection.ButtonBack, OnBackToMainMenu);

		Console.LogMessage ("Open route map and go on from here...", ConsoleCategory.GameStates);
		CameraManager.menuCamera.ZoomIn ();

		ScreenBase.CreateOrShow<RouteScreen> (true);
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Close route map.", ConsoleCategory.GameStates);

		EventManager.RemoveListener (EventCollection.OnTrackSectionClicked, OnPlaySection);
		EventManager.RemoveListener (EventCollection.Input_EnterMainMenu, OnBackToMainMenu);
		EventManager.RemoveListener (EventCollection.ButtonBack, OnBackToMainMenu);

		ScreenBase.Hide<RouteScreen>();
	}

	/// <summary>
	/// Sets the play trigger without any vehicle check; the log line is the only trace of that
	/// condition.
	/// </summary>
	private void OnPlaySection () {
		Console.LogMessage ("IF hasVehicle selected...", ConsoleCategory.GameStates);
		m_animator.SetTrigger (stateMachine.TRIGGER_PLAY);
	}

	private void OnBackToMainMenu () {
		m_animator.SetTrigger (stateMachine.TRIGGER_ENTER_MENU);
	}
}
