using UnityEngine;
using PelneviaIndustries;

/// <summary>
/// Causes the vehicle to lose control. Not to be confused with TrackObstacle.
/// </summary>
public class TrackLoseControl : VehicleTrigger
{
    protected override Color GetGizmoColor()
    {
        return Color.red;
    }

    protected override string GetGizmoIconName()
    {
        return "kill.png";
    }

    protected override void OnReset()
    {
        // A trigger, so the vehicle drives through instead of bouncing off.
        m_collider.isTrigger = true;
    }

    public override void OnPlayerEnter(bool isCollision)
    {
        // Acts on the global player, not on whatever entered the trigger.
        PlayerManager.player.locomotion.OnLoseControl();
    }
}
