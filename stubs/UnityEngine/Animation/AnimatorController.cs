// Stand-in for Unity's RuntimeAnimatorController and the controller asset behind it (Unity can't be had here): the
// controller is read from its plain data form (shared/DESIGN.md, "Animator controller"); an Animator runs it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		internal RuntimeAnimatorController()
		{
		}
	}

	// {"type": "AnimatorController", "parameters": [trigger names], "defaultState": "Init", "states": [...],
	//  "stateMachines": [...], "transitions": [...]}; state and state machine names are unique in the controller
	internal sealed class AnimatorController : RuntimeAnimatorController
	{
		internal List<string> parameters = new List<string>();
		internal string defaultState;
		internal List<State> states = new List<State>();
		internal List<StateMachine> stateMachines = new List<StateMachine>();
		internal List<Transition> transitions = new List<Transition>();

		[Serializable]
		internal class State
		{
			public string name;
			public List<string> behaviours = new List<string>();
		}

		// entered by its name it runs its behaviours' OnStateMachineEnter and then enters its default state
		[Serializable]
		internal sealed class StateMachine : State
		{
			public string defaultState;
			public List<State> states = new List<State>();
			public List<StateMachine> stateMachines = new List<StateMachine>();
		}

		// from a state, or from a state machine (then from any state inside it); no trigger: taken at once
		[Serializable]
		internal sealed class Transition
		{
			public string from;
			public string to;
			public string trigger;
			public float duration;
		}
	}
}
