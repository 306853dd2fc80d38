// Stand-in for Unity 5.4-5.6's UnityEngine.Experimental.Director.AnimatorControllerPlayable (Unity can't be had here): only a parameter type of the StateMachineBehaviour overloads.
namespace UnityEngine.Experimental.Director
{
	public struct AnimatorControllerPlayable
	{
	}
}
