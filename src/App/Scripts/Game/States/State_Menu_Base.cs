public class State_Menu_Base : State_Base {

	private StateMachine_Menu m_stateMachineBase = null;

	protected StateMachine_Menu stateMachine {
		get {
			return m_stateMachineBase;
		}
	}

	protected override void SetStateMachine (StateMachine_Base stateMachineBase) {
		m_stateMachineBase = (StateMachine_Menu)stateMachineBase;
	}
}
