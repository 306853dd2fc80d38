/*
 * Collectible trigger that logs a collection message the first time the player enters, then
 * ignores later entries until the next reset.
 */
using UnityEngine;
using PelneviaIndustries;

/// <summary>
/// A track object that a player can collect to receive a reward.
/// </summary>
public class TrackCollectible : VehicleTrigger
{
    private bool m_isCollected = false;

    protected override Color GetGizmoColor()
    {
        return Color.blue;
    }

    protected override string GetGizmoIconName()
    {
        return "collectible.png";
    }

    /// <summary>
    /// The collider becomes a trigger unless a TrackObstacle shares the object; in that case the
    /// obstacle's solid collider is left alone. Both base flags are cleared.
    /// </summary>
    protected override void OnReset()
    {
        if (m_collider == null) 
        {
            Debug.LogError("Nullref", this);
        }

        if (GetComponents<TrackObstacle>().Length == 0)
        {
            m_collider.isTrigger = true;
        }

        m_whenNotInControl = false;
        m_whenCrashed = false;
        m_isCollected = false;
    }

    public override void OnPlayerEnter(bool isCollision)
    {
        if (!m_isCollected)
        {
            m_isCollected = true;
            Console.LogMessage("Collected 'TrackCollectible' of type [not implemented].", ConsoleCategory.Gameplay, this);
        }
    }
}
