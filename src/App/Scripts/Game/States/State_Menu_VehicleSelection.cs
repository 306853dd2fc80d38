/*
 * Vehicle selection state whose entry and exit only log; nothing here subscribes to input or sets
 * a trigger.
 */
using UnityEngine;

public class State_Menu_VehicleSelection : State_Menu_Base {
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Enter Vehicle Selection.", ConsoleCategory.GameStates);
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Close Vehicle Selection.", ConsoleCategory.GameStates);
	}
}
