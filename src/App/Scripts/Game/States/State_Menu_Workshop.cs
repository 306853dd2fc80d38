/*
 * Workshop state. It shows the workshop screen and schedules the menu camera move to the workshop.
 * While active, main-menu or back input sets the menu trigger. On exit it removes both listeners
 * and hides the screen.
 */
using UnityEngine;

public class State_Menu_Workshop : State_Menu_Base {
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Enter Workshop", ConsoleCategory.GameStates);
		EventManager.AddListener (EventCollection.Input_EnterMainMenu, OnBackToMainMenu);
		EventManager.AddListener (EventCollection.ButtonBack, OnBackToMainMenu);

		ScreenBase.CreateOrShow<WorkshopScreen>(true);

		// The camera move is deferred through GameTime.CallDelayed with a delay argument of 1,
		// after the screen is shown.
		GameTime.CallDelayed (CameraManager.menuCamera.GotoWorkshop, 1);
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Close Workshop", ConsoleCategory.GameStates);

		EventManager.RemoveListener (EventCollection.Input_EnterMainMenu, OnBackToMainMenu);
		EventManager.RemoveListener (EventCollection.ButtonBack, OnBackToMainMenu);

		ScreenBase.Hide<WorkshopScreen> ();
	}

	private void OnBackToMainMenu () {
		m_animator.SetTrigger (stateMachine.TRIGGER_ENTER_MENU);
	}
}
