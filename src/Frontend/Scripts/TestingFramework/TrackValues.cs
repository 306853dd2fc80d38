/*
 * Records float values over time into three serialized animation curves, which the Inspector shows
 * as graphs. Callers reach it through the static Instance.
 */
using UnityEngine;

/// <summary>
/// This is a debug class to help validate mathematical computations.
/// </summary>
public class TrackValues : MonoBehaviour
{
    public static TrackValues Instance { get; private set; }

    [SerializeField]
    private AnimationCurve m_curve1;

    [SerializeField]
    private AnimationCurve m_curve2;

    [SerializeField]
    private AnimationCurve m_curve3;

    /// <summary>
    /// The last instance to wake becomes Instance, and any curves set in the Inspector are replaced
    /// with empty ones.
    /// </summary>
    void Awake () {
        TrackValues.Instance = this;

        m_curve1 = new AnimationCurve();
        m_curve2 = new AnimationCurve();
        m_curve3 = new AnimationCurve();
    }

    public void LogValue(float value, int curve){
        // Each key is stamped with Time.time, so a curve's x axis is seconds since start. The
        // curve argument must be 0, 1 or 2; any other value only logs an error.
        Keyframe key = new Keyframe (Time.time, value);

        switch (curve) {
            case 0:
                m_curve1.AddKey(key);
                break;
            case 1:
                m_curve2.AddKey(key);
                break;
            case 2:
                m_curve3.AddKey(key);
                break;
            default:
                Debug.LogError ("Unsupported curve index!");
                break;
        }
    }

}
