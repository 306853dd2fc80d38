using UnityEngine;

/// <summary>
/// Marks where the vehicle starts on a track.
/// </summary>
public class TrackStartPosition : MonoBehaviour
{
}
