/// <summary>
/// Receives the event of a TrackEvent when the vehicle enters it.
/// </summary>
public interface ITrackEvent
{
    void TriggerEvent(Impact impact);
}
