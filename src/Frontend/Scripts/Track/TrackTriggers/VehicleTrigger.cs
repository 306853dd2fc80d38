/*
 * Unity's trigger and collision callbacks pass only for the player's rigidbody in an accepted
 * player state. They then store the impact (null for a trigger, the relative speed for a hit) and
 * call the subclass's OnPlayerEnter. Awake caches the collider before OnAwake; Reset refetches it
 * if it is missing, clears the impact and calls OnReset.
 */
using UnityEngine;

/// <summary>
/// Base of the track objects that react when the player's vehicle enters or hits them.
/// </summary>
public abstract class VehicleTrigger : MonoBehaviour
{
    protected Collider m_collider;
    protected Impact m_impact;
    protected bool m_whenNotInControl;
    protected bool m_whenCrashed;

    protected abstract Color GetGizmoColor();

    protected abstract string GetGizmoIconName();

    protected abstract void OnReset();

    public abstract void OnPlayerEnter(bool isCollision);

    protected virtual void OnAwake()
    {
    }

    public void Reset()
    {
        if (m_collider == null)
        {
            m_collider = GetComponent<Collider>();
        }

        m_impact = null;
        OnReset();
    }

    void Awake()
    {
        m_collider = GetComponent<Collider>();
        OnAwake();
    }

    void OnTriggerEnter(Collider other)
    {
        if (IsPlayer(other.attachedRigidbody) && IsAccepted())
        {
            m_impact = null;
            OnPlayerEnter(false);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (IsPlayer(collision.rigidbody) && IsAccepted())
        {
            m_impact = new Impact(collision);
            OnPlayerEnter(true);
        }
    }

    private bool IsPlayer(Rigidbody body)
    {
        return body != null && body.GetInstanceID() == Player.PlayerRigidbodyInstanceID;
    }

    private bool IsAccepted()
    {
        ILocomotion locomotion = PlayerManager.player.locomotion;

        // A crash overrides control: once crashed, only m_whenCrashed decides. Otherwise the
        // trigger fires while the player controls the vehicle, or always if m_whenNotInControl is
        // set.
        if (locomotion.LastCrashReason != CrashReason.None)
        {
            return m_whenCrashed;
        }

        return locomotion.PlayerControlled || m_whenNotInControl;
    }

    void OnDrawGizmos()
    {
        Collider col = GetComponent<Collider>();

        Gizmos.color = GetGizmoColor();
        if (col != null)
        {
            Gizmos.DrawWireCube(col.bounds.center, col.bounds.size);
        }
    }
}
