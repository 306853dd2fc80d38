using UnityEngine;
using PelneviaIndustries;

/// <summary>
/// The end of a track.
/// </summary>
public class TrackFinishLine : VehicleTrigger
{
    /// <summary>
    /// Marks the end of a section. The vehicle passes through it.
    /// </summary>
    protected override Color GetGizmoColor()
    {
        return Color.blue;
    }

    protected override string GetGizmoIconName()
    {
        return "finish.png";
    }

    protected override void OnReset()
    {
        m_collider.isTrigger = true;
    }

    /// <summary>
    /// Fires on every entry. isCollision is ignored.
    /// </summary>
    public override void OnPlayerEnter(bool isCollision)
    {
        // Let the track manager know a finish was reached
        EventManager.TriggerEvent(EventCollection.OnFinishSection);
    }
}
