/// <summary>
/// Why the vehicle crashed last; None while it has not crashed (a reset clears it back to None).
/// </summary>
public enum CrashReason
{
    None,
    OutOfBounds,
    ObstacleHit,
    ExternalTrigger,
    ExtremSlope,
    FallHeight,
    FallTime,
    BottomOut
}
