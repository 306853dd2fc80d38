/// <summary>
/// Menu-state base: keeps the owning machine as StateMachine_Menu so subclasses can use its trigger
/// hashes.
/// </summary>
public class State_Menu_Base : State_Base {

	private StateMachine_Menu m_stateMachine = null;

	protected StateMachine_Menu stateMachine {
		get {
			return m_stateMachine;
		}
	}

	protected override void SetStateMachine (StateMachine_Base stateMachineBase) {
		m_stateMachine = (StateMachine_Menu)stateMachineBase;
	}
}
