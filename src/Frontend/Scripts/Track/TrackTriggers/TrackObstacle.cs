/*
 * Solid obstacle kept on the layer named "Obstacle"; when the player hits it, its impact goes to
 * the player locomotion's OnHitObstacle.
 */
using UnityEngine;
using PelneviaIndustries;

/// <summary>
/// An obstacle that causes the player to crash.
/// </summary>
public class TrackObstacle : VehicleTrigger
{
    protected override Color GetGizmoColor()
    {
        return Color.red;
    }

    protected override string GetGizmoIconName()
    {
        return "kill.png";
    }

    protected override void OnAwake() 
    {
        gameObject.layer = LayerMask.NameToLayer ("Obstacle");
    }

    protected override void OnReset()
    {
        if (m_collider == null) 
        {
            Debug.LogError("Nullref", this);
        }

        // Solid rather than a trigger, which the collectible and event triggers check for before
        // making a shared collider a trigger.
        m_collider.isTrigger = false;
        m_whenNotInControl = true;
        m_whenCrashed = false;
    }

    public override void OnPlayerEnter(bool isCollision)
    {
        PlayerManager.player.locomotion.OnHitObstacle(m_impact);
    }
}
