/*
 * Menu sub-state-machine. It hashes the names of the menu trigger parameters and clears any of
 * those triggers still set. It then hands the animator and itself to every State_Menu_Base
 * behaviour on the animator, so those states can fire triggers by hash. Entering and leaving the
 * sub-machine raise the menu-mode enter and exit events.
 */
using UnityEngine;

public class StateMachine_Menu : StateMachine_Base {

	#region properties
	public int TRIGGER_ENTER_MENU { get; private set; }
	public int TRIGGER_ENTER_WORKSHOP { get; private set; }
	public int TRIGGER_ENTER_VEHICLE_SELECTION { get; private set; }
	public int TRIGGER_ENTER_ROUTE { get; private set; }
	public int TRIGGER_ENTER_SETTINGS { get; private set; }
	public int TRIGGER_PLAY { get; private set; }
	#endregion

	protected override sealed void InitializeHashValues () {
		Console.LogDebug ("Init menu hash values", ConsoleCategory.GameStates);
		// The strings must match the animator controller's trigger parameter names, or SetTrigger
		// with these hashes has no matching parameter.
		TRIGGER_ENTER_MENU = Animator.StringToHash ("EnterMenu");
		TRIGGER_ENTER_WORKSHOP = Animator.StringToHash ("EnterWorkshop");
		TRIGGER_ENTER_VEHICLE_SELECTION = Animator.StringToHash ("EnterVehicleSelection");
		TRIGGER_ENTER_ROUTE = Animator.StringToHash ("EnterRoute");
		TRIGGER_ENTER_SETTINGS = Animator.StringToHash ("EnterSettings");
		TRIGGER_PLAY = Animator.StringToHash ("EnterPlay");
	}

	protected override sealed void InitializeBehaviours () {
		// Each menu state gets this machine, which State_Menu_Base casts back to StateMachine_Menu
		// to reach these trigger hashes.
		State_Menu_Base[] behaviours = m_animator.GetBehaviours<State_Menu_Base> ();
		for (int i = 0; i < behaviours.Length; i++) {
			behaviours [i].Initialize (m_animator, this);
		}
	}
		
	/// <summary>
	/// A trigger stays set until a transition consumes it, so a leftover one could fire an unwanted
	/// transition right after entry.
	/// </summary>
	protected override sealed void ResetTrigger () {
		m_animator.ResetTrigger (TRIGGER_ENTER_MENU);		
		m_animator.ResetTrigger (TRIGGER_ENTER_WORKSHOP);
		m_animator.ResetTrigger (TRIGGER_ENTER_VEHICLE_SELECTION);
		m_animator.ResetTrigger (TRIGGER_ENTER_ROUTE);
		m_animator.ResetTrigger (TRIGGER_ENTER_SETTINGS);
		m_animator.ResetTrigger (TRIGGER_PLAY);
	}

	protected override void OnEnter () {
		EventManager.TriggerEvent (EventCollection.EnterMenuMode);
	}

	protected override void OnExit () {
		EventManager.TriggerEvent (EventCollection.ExitMenuMode);
	}
}
