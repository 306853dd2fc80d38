/*
 * Bootstraps the application. On Start it adds a Version component and creates the singleton
 * managers on this object in a fixed order. It then builds a game state machine from an Animator
 * with a loaded controller, and shows the splash screen. Editor test mode picks which trigger the
 * state machine starts with.
 */
using UnityEngine;

public class Game : MonoBehaviour
{
	public static bool IsEditorTestMode { get; private set; }
	
	void OnEnable ()
	{
		// resetting for the efficient editor play button
		IsEditorTestMode = false;
	}

	void Start () 
	{
		// Add Components
		this.gameObject.GetComponent<Version> (true);

		// Create Singleton Managers
		Manager.Create<UIManager>(this.gameObject);
		Manager.Create<InputManager>(this.gameObject);
		Manager.Create<RouteManager>(this.gameObject);
		Manager.Create<PlayerManager>(this.gameObject);
		Manager.Create<LocalizationManager>(this.gameObject);
		Manager.Create<CameraManager>(this.gameObject);
		Manager.Create<PlayManager>(this.gameObject);
		Manager.Create<QualityManager>(this.gameObject);
		Manager.Create<AudioManager>(this.gameObject);

		// Connect to the game's state machine
		LoadGameState ();

		// Show the splash screen on start
		ScreenBase.CreateOrShow<SplashScreen>(true);
	}

	private void LoadGameState ()
	{
		GameObject gameStateMachine = new GameObject ("GameStateMachine");
		Animator gsAnimator = gameStateMachine.AddComponent<Animator> ();
		gsAnimator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController> (ResourceCollection.StateMachine.GameStates);
		// SetEditorTestMode only has an effect if it is called after OnEnable has reset the flag
		// and before Start reads it here.
		if (IsEditorTestMode)
		{
			gsAnimator.SetTrigger (Animator.StringToHash("Direct2Play"));
		}
		else
		{
			gsAnimator.SetTrigger (Animator.StringToHash("NormalStartup"));
		}
	}

	public void SetEditorTestMode ()
	{
		IsEditorTestMode = true;
	}
}
