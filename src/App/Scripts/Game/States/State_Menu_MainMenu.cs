/*
 * Main menu state. On entry it shows the main menu screen and picks a menu camera move based on
 * the transition that led here. It also subscribes to input events that set the route, settings or
 * workshop triggers. On exit it unsubscribes and hides the screen.
 */
using UnityEngine;
using UnityEngine.Events;

public class State_Menu_MainMenu : State_Menu_Base {
	/// <summary>
	/// Transition names in 'Source -&gt; Destination' form, compared with GetTransitionHash to tell
	/// which state was left.
	/// </summary>
	private int hash_EnterFromSplashScreen = Animator.StringToHash ("SplashScreen -> MainMenu");
	private int hash_EnterFromWorkshop = Animator.StringToHash ("Workshop -> MainMenu");

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		// Read during entry while the transition is active; a zero hash matches neither field and
		// falls to ZoomOut.
		int transitionHash = GetTransitionHash (layerIndex);

		// show main menu canvas
		ScreenBase.CreateOrShow<MainMenuScreen>(false);

		// camera
		if (transitionHash == hash_EnterFromWorkshop) {
			CameraManager.menuCamera.ReturnFromWorkshop ();
		}
		else if (transitionHash == hash_EnterFromSplashScreen) {
			CameraManager.menuCamera.ZoomInFromSplash ();
		}
		else {
			CameraManager.menuCamera.ZoomOut ();
		}

		EventManager.AddListener (EventCollection.Input_EnterRoute, OnEnterRoute);
		EventManager.AddListener (EventCollection.Input_EnterSettings, OnEnterSettings);
		EventManager.AddListener (EventCollection.Input_EnterWorkshop, OnEnterWorkshop);
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Close MainMenu.", ConsoleCategory.GameStates);

		// Removing exactly the listeners added on entry stops these handlers from setting triggers
		// while another state is active.
		EventManager.RemoveListener (EventCollection.Input_EnterRoute, OnEnterRoute);
		EventManager.RemoveListener (EventCollection.Input_EnterSettings, OnEnterSettings);
		EventManager.RemoveListener (EventCollection.Input_EnterWorkshop, OnEnterWorkshop);

		ScreenBase.Hide<MainMenuScreen>();
	}

	private void OnEnterRoute () {
		m_animator.SetTrigger (stateMachine.TRIGGER_ENTER_ROUTE);
	}

	private void OnEnterSettings () {
		m_animator.SetTrigger (stateMachine.TRIGGER_ENTER_SETTINGS);
	}

	private void OnEnterWorkshop () {
		m_animator.SetTrigger (stateMachine.TRIGGER_ENTER_WORKSHOP);
	}
}
