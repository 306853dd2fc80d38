using UnityEngine;

public abstract class State_Base : StateMachineBehaviour {
	private Animator animator;
	protected Animator m_animator {
		get {
			return animator;
		}
		private set {
			animator = value;
		}
	}

	/// <summary>
	/// Called from StateMachine_Menu on entry. m_animator is null until then, because its setter is
	/// private to this class.
	/// </summary>
	public void Initialize (Animator animator, StateMachine_Base smBase) {
		m_animator = animator;
		SetStateMachine (smBase);
	}

	/// <summary>
	/// Detects the transition hash.
	/// </summary>
	/// <returns>The transition hash. This can be used to determine the previous state.</returns>
	/// <param name="layerIndex">layerIndex of the transitioning layer</param>
	protected int GetTransitionHash (int layerIndex) {
		// get animation name or nameHash
		int nameHash = m_animator.GetAnimatorTransitionInfo (layerIndex).nameHash;

		// Zero is still returned. Callers then match none of their transition hashes and take
		// their default branch.
		if (nameHash == 0) {
			Console.LogWarning ("Could not determine transitionHash, probably is transition time 0", ConsoleCategory.GameStates);
		}

		return nameHash;
	}

	protected abstract void SetStateMachine (StateMachine_Base smBase);
}
