using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Registers a listener for InputOk and fires that event once at start. The listener logs a message
/// and fires InputOk again.
/// </summary>
public class TestEvent : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
        EventManager.AddListener(EventCollection.InputOk, onOK);

        EventManager.TriggerEvent(EventCollection.InputOk);
    }
	private void onOK()
	{
		Console.LogMessage("On on triggered...");
        EventManager.TriggerEvent(EventCollection.InputOk);
    }
}
