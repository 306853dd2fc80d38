/*
 * Each frame computes a wind vector from a direction in degrees and a strength, adds Perlin-noise
 * variation, and publishes the result both as the global shader vector _Wind and as the static
 * CurrentWind. It also runs in edit mode, so shaders get wind outside play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WindArea : MonoBehaviour
{
    [SerializeField]
    private float m_windStrength = 0.5f;

    [SerializeField]
    private float m_windDirection = 0;

    [SerializeField]
    private float m_windVariationAmplitude = 0.2f;

    [SerializeField]
    private float m_windVariationFrequency = 0.5f;

    [SerializeField]
    private float m_windVariationSampleDelta = 0.25f;

    private Vector4 m_wind;
    private int m_shaderID_wind;

    public static Vector4 CurrentWind = Vector4.zero;

    private void Start()
    {
        m_shaderID_wind = Shader.PropertyToID( "_Wind" );
        m_wind = Vector4.zero;
    }

    private void Update()
    {
        float t = Time.time;

        // Direction is measured from +Y in the xy plane; for example 90° and strength 0.5 give x =
        // 0.5 and y ≈ 0.
        m_wind.x = Mathf.Sin( m_windDirection * Mathf.Deg2Rad ) * m_windStrength;
        m_wind.y = Mathf.Cos( m_windDirection * Mathf.Deg2Rad ) * m_windStrength;
        m_wind.z = m_wind.x;
        m_wind.w = m_wind.y;

        // ty drifts slowly along the noise's second axis. The +2.5 offset and the negated ty give
        // the y channels a different noise track from the x channels.
        float ty = t * 0.02f;
        t *= m_windVariationFrequency;
        m_wind.x += m_windVariationAmplitude * ( Mathf.PerlinNoise( t, ty ) - 0.5f );
        m_wind.y += m_windVariationAmplitude * ( Mathf.PerlinNoise( t + 2.5f, -ty ) - 0.5f );
        // z and w sample noise m_windVariationSampleDelta earlier in scaled time, so they trail x
        // and y. Each noise term moves its channel by up to about ±half the amplitude.
        m_wind.z += m_windVariationAmplitude * ( Mathf.PerlinNoise( t - m_windVariationSampleDelta, ty ) - 0.5f );
        m_wind.w += m_windVariationAmplitude * ( Mathf.PerlinNoise( t - m_windVariationSampleDelta + 2.5f, -ty ) - 0.5f );

        Shader.SetGlobalVector( m_shaderID_wind, m_wind );

        CurrentWind = m_wind;
    }
}
