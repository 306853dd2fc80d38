using UnityEngine;

/// <summary>
/// How hard the vehicle hit a track object; built from the collision (there is none for a trigger).
/// </summary>
public class Impact
{
    public float force;

    public Impact(Collision collision)
    {
        force = collision.relativeVelocity.magnitude;
    }
}
