/*
 * Feeds fixed steering and acceleration values from the inspector and reports input as always
 * active, so OnRun fires right after the base class's quarter-second wait. One second after each
 * run ends, it raises the restart-section event.
 */
using System;
using UnityEngine;
public class InputMethod_Debug : InputMethod
{
    [SerializeField]
    float m_constSteering = 0f;

    [SerializeField]
    float m_constAcceleration = 0.5f;

    public override void GetInput(out float steering, out float acceleration)
    {
         steering = m_constSteering;
         acceleration = m_constAcceleration;
    }

    protected override void OnInitialize(int playerID)
    {
        EventManager.AddListener(EventCollection.OnEndRun, RestartRun);
    }

    public override bool InputActive()
    {
        return true;
    }

    public override void RegisterJumpEventReceiver(Action callback)
    {
        // Jumps are never delivered; the callback is discarded.
        return;
    }

    public override void OnDestroy()
    {
        EventManager.RemoveListener(EventCollection.OnEndRun, RestartRun);
        Destroy(gameObject);
    }
    public override void OnModeChange()
    {
        // Purely there to satisfy the template pattern.
    }

    void RestartRun()
	{
		GameTime.CallDelayed(() =>
		{
            EventManager.TriggerEvent(EventCollection.Input_RestartSection);
		}, 1f);
	}
}
