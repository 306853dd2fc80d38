/*
 * Splash screen state. Enter, back or a left mouse click raise the hide-splash event. The handler
 * for that event unsubscribes everything and sets the menu trigger. Skipping therefore goes
 * through HideSplashScreen, so other listeners of that event see a skip too.
 */
using UnityEngine;

public class State_Menu_SplashScreen : State_Menu_Base {
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		EventManager.AddListener (EventCollection.HideSplashScreen, OnHide);
		EventManager.AddListener (EventCollection.ButtonEnter, TriggerSkipScreen);
		EventManager.AddListener (EventCollection.ButtonBack, TriggerSkipScreen);
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Polled each frame while the state is active, since the mouse click comes from Input and
		// not from EventManager.
		if (Input.GetMouseButtonDown (0)) {
			TriggerSkipScreen ();
		}
	}

	/// <summary>
	/// Removes the button listeners before raising the event, so further button presses during the
	/// transition don't raise it again.
	/// </summary>
	private void TriggerSkipScreen () {
		Console.LogDebug ("Skipping splash screen...", ConsoleCategory.Input);
		EventManager.RemoveListener (EventCollection.ButtonEnter, TriggerSkipScreen);
		EventManager.RemoveListener (EventCollection.ButtonBack, TriggerSkipScreen);
		EventManager.TriggerEvent (EventCollection.HideSplashScreen);
	}

	private void OnHide () {
		EventManager.RemoveListener (EventCollection.ButtonEnter, TriggerSkipScreen);
		EventManager.RemoveListener (EventCollection.ButtonBack, TriggerSkipScreen);
		EventManager.RemoveListener (EventCollection.HideSplashScreen, OnHide);
		m_animator.SetTrigger (stateMachine.TRIGGER_ENTER_MENU);
	}
}
