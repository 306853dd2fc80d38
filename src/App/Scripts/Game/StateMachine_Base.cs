/*
 * Base for animator sub-state-machine behaviours. On entering the sub-machine it stores the
 * animator and runs the subclass hooks in a fixed order: hash setup, trigger reset, behaviour
 * setup, then OnEnter. Leaving the sub-machine calls OnExit.
 */
using UnityEngine;

public abstract class StateMachine_Base : StateMachineBehaviour {

	// protected vars
	protected Animator m_animator;

	protected abstract void InitializeHashValues ();
	protected abstract void ResetTrigger ();
	protected abstract void InitializeBehaviours ();

	/// <summary>
	/// Order matters: ResetTrigger and the behaviours read the hashes that InitializeHashValues has
	/// just set.
	/// </summary>
	public override sealed void OnStateMachineEnter (Animator animator, int stateMachinePathHash) {
		m_animator = animator;
		InitializeHashValues ();
		ResetTrigger ();
		InitializeBehaviours ();

		OnEnter ();
	}

	public override sealed void OnStateMachineExit (Animator animator, int stateMachinePathHash) {
		OnExit ();
	}

	public override sealed void OnStateMachineEnter (Animator animator, int stateMachinePathHash, UnityEngine.Experimental.Director.AnimatorControllerPlayable controller) {}

	public override sealed void OnStateMachineExit (Animator animator, int stateMachinePathHash, UnityEngine.Experimental.Director.AnimatorControllerPlayable controller) {}

	protected virtual void OnEnter () {}

	protected virtual void OnExit () {}
}
