using UnityEngine;

/// <summary>
/// The locomotion logic of a vehicle, found with GetComponent on the vehicle's root.
/// </summary>
public interface ILocomotion
{
    void Initialize(LocomotionParameter normalizedParameter);
    void SetDisableWhenRagdollMode(Renderer[] renderers);
    int GetRigidbodyInstanceID { get; }

    void Reset();
    void Run();
    void OnFinish();
    void Unload();

    void OnLoseControl();
    void OnHitObstacle(Impact impact);

    float CurrentSpeed();
    Vector2D CurrentSpeed2D();
    float InputAccelerate { get; }
    float InputSteer { get; }
    float RearParticleEmission { get; }
    Vector2 RearHitGroundUV { get; }

    bool PlayerControlled { get; }
    CrashReason LastCrashReason { get; }
    Vector3 LastCrashPosition { get; }
}
