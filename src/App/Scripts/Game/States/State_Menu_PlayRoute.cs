/*
 * Route state whose entry and exit only write log messages; it registers no listeners and sets no
 * triggers.
 */
using UnityEngine;

public class State_Menu_PlayRoute : State_Menu_Base {
	
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Open route map and go on from here...", ConsoleCategory.GameStates);
	}

	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		Console.LogMessage ("Close route map and return to main menu...", ConsoleCategory.GameStates);
	}
}
