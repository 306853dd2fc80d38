/*
 * Play mode state, outside the menu base class, so it keeps the animator itself. Quit input sets
 * the EnterRoute trigger. Entry raises the enter-play event after a delay, and exit raises the
 * exit-play event.
 */
using UnityEngine;

public class State_PlayMode : StateMachineBehaviour {

	private Animator m_animator;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		m_animator = animator;

		EventManager.AddListener (EventCollection.Input_QuitPlayMode, OnQuitPlayMode);

		GameTime.CallDelayed (() => EventManager.TriggerEvent (EventCollection.EnterPlayMode), 1);
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		EventManager.RemoveListener (EventCollection.Input_QuitPlayMode, OnQuitPlayMode);

		EventManager.TriggerEvent (EventCollection.ExitPlayMode);
	}

	private void OnQuitPlayMode () {
		// Hashes the name on each call; it must match StateMachine_Menu's "EnterRoute" parameter.
		m_animator.SetTrigger (Animator.StringToHash ("EnterRoute"));
	}
}
