using UnityEngine;

public class EventAnimation : MonoBehaviour, ITrackEvent
{
    public void TriggerEvent(Impact unusedImpact)
    {
    }
}
