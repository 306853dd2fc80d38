/*
 * Trigger that, on player entry, calls TriggerEvent with the base m_impact on every ITrackEvent
 * component of each configured receiver object.
 */
using UnityEngine;

public class TrackEvent : VehicleTrigger
{
    [SerializeField] private GameObject[] m_eventReceiver;

    protected override Color GetGizmoColor()
    {
        return Color.yellow;
    }

    protected override string GetGizmoIconName()
    {
        return "event.png";
    }

    protected override void OnReset()
    {
        if (m_collider == null) 
        {
            Debug.LogError("Nullref", this);
        }

        if( GetComponents<TrackObstacle>().Length == 0 )
        {
            m_collider.isTrigger = true;
        }

        // Unlike the collectible, both base flags are set.
        m_whenNotInControl = true;
        m_whenCrashed = true;
    }
    
    public override void OnPlayerEnter(bool isCollision)
    {
        for (int i = 0; i < m_eventReceiver.Length; i++) 
        {
            // Each receiver object has its own try, so an exception, including one from a missing
            // receiver, is logged and later receivers still fire. A throw inside one object's
            // component loop skips that object's remaining components.
            try 
            {
                ITrackEvent[] eventReceiver = m_eventReceiver[i].GetComponents<ITrackEvent>();

                for (int j = 0; j < eventReceiver.Length; j++) 
                {
                    eventReceiver[j].TriggerEvent(m_impact);
                }
            } 
            catch (System.Exception e)
            {
                Debug.LogException(e, this);
            }
        }
    }
}
