using UnityEngine;

/// <summary>
/// Triggers the particle system on this game object.
/// </summary>
public class EventParticles : MonoBehaviour, ITrackEvent
{
    /// <summary>
    /// The impact is ignored. This object needs a ParticleSystem, otherwise Play throws.
    /// </summary>
    public void TriggerEvent(Impact unusedImpact)
    {
        ParticleSystem particles = GetComponent<ParticleSystem>();
        particles.Play();
    }
}
