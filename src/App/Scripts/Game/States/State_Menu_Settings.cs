/*
 * Settings state. It shows the settings screen and switches the menu camera to its overlay view.
 * While active, main-menu or back input sets the menu trigger. On exit it removes both listeners
 * and hides the screen.
 */
using UnityEngine;

public class State_Menu_Settings : State_Menu_Base {
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Enter Settings", ConsoleCategory.GameStates);
		EventManager.AddListener (EventCollection.Input_EnterMainMenu, OnBackToMainMenu);
		EventManager.AddListener (EventCollection.ButtonBack, OnBackToMainMenu);

		ScreenBase.CreateOrShow<SettingsScreen> (true);
		CameraManager.menuCamera.OverlayMenu ();
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Close Settings", ConsoleCategory.GameStates);

		// The same method references as on entry, so removal matches the subscriptions.
		EventManager.RemoveListener (EventCollection.Input_EnterMainMenu, OnBackToMainMenu);
		EventManager.RemoveListener (EventCollection.ButtonBack, OnBackToMainMenu);

		ScreenBase.Hide<SettingsScreen>();
	}

	private void OnBackToMainMenu () {
		m_animator.SetTrigger (stateMachine.TRIGGER_ENTER_MENU);
	}
}
