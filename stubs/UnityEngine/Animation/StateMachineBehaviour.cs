// Stand-in for Unity's StateMachineBehaviour, AnimatorStateInfo and AnimatorTransitionInfo (Unity can't be had here): the
// messages an Animator sends to the behaviours of its controller's states and state machines.
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
		{
		}

		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash)
		{
		}

		// the Playable overloads: an Animator running its controller sends the two-argument ones
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash, AnimatorControllerPlayable controller)
		{
		}

		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash, AnimatorControllerPlayable controller)
		{
		}
	}

	public struct AnimatorStateInfo
	{
		internal int m_shortNameHash;
		internal int m_fullPathHash;
	}

	public struct AnimatorTransitionInfo
	{
		internal int m_nameHash;

		public int nameHash
		{
			get { return m_nameHash; }
		}
	}
}
