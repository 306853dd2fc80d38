/*
 * Drives a vehicle's ground particles each frame from locomotion state and the current track's
 * ground info. Rate, colour, direction, speed, gravity, inherited velocity and size are all
 * updated. It does nothing until a track exists, and while enabled it pauses and resumes the
 * particle system on the time pause and play events.
 */
using UnityEngine;
using UnityEngine.Events;
using PelneviaIndustries;

public class VehicleParticle : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_particleSystem;
    [SerializeField]
    private float m_amount = 10f;
    [SerializeField]
    private float m_colorVarianceH = .1f;
    [SerializeField]
    private float m_colorVarianceS = .1f;
    [SerializeField]
    private float m_colorVarianceV = .1f;

    private ILocomotion m_locomotion;
    private GroundInfo m_groundInfo;

    private Transform m_particleTransform;
    private Vector2 m_drift;
    private Color m_noiseMultiply;

    private ParticleSystem.InheritVelocityModule m_inheritVelocityModule;
    private ParticleSystem.MinMaxCurve m_inheritVelocityMinMaxCurve;

    private void OnEnable()
    {
        m_locomotion = GetComponent<ILocomotion>();
        m_particleTransform = m_particleSystem.transform;
        // The module is a handle into the system, but the curve is a struct copy. Changes to it,
        // including the mode set here, take effect only when assigned back in Update.
        m_inheritVelocityModule = m_particleSystem.inheritVelocity;
        m_inheritVelocityMinMaxCurve = m_inheritVelocityModule.curve;
        m_inheritVelocityMinMaxCurve.mode = ParticleSystemCurveMode.TwoConstants;
        EventManager.AddListener(EventCollection.TimePause, Pause);
        EventManager.AddListener(EventCollection.TimePlay, Play);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener(EventCollection.TimePause, Pause);
        EventManager.RemoveListener(EventCollection.TimePlay, Play);
    }

    //-------------------------------------------------------------------------
    private void Pause()
    {
        m_particleSystem.Pause();
    }

    //-------------------------------------------------------------------------
    private void Play()
    {
        m_particleSystem.Play();
    }
    //-------------------------------------------------------------------------

    private void Update()
    {
        // The frame that first finds the ground info still returns, so particle updates start on
        // the next frame.
        if( m_groundInfo == null )
        {
            if( PlayManager.track != null )
            {
                m_groundInfo = PlayManager.track.groundInfo;
            }
            return;
        }

        ParticleSystem.EmissionModule e = m_particleSystem.emission;
        // For example, emission 1, amount 10 and ParticleCount 2 give 20 particles per second.
        e.rate = m_locomotion.RearParticleEmission * m_amount * m_groundInfo.ParticleCount;

        m_particleSystem.startColor = GetColor();
        float dot = 0;
        if( m_locomotion.CurrentSpeed() > 0.1f )
        {
            // dot runs from -1 to 1 with the sideways share of travel. Below 0.1 speed it stays 0,
            // so the direction normalised next is not a near-zero vector.
            dot = Vector2D.Dot( m_locomotion.CurrentSpeed2D().normalized, new Vector2D( transform.right ) );
        }
        // A full sideways slide turns the emitter by ±80° about the vertical axis.
        m_particleTransform.localRotation = Quaternion.Euler( 0, -80f * dot, 0 );
        // For example, speed 6 → 2 (clamped to 1..3), dot 0.5 → ×1.5 = 3, and weight 0.5 → ×0.65,
        // giving about 1.95.
        m_particleSystem.startSpeed = Mathf.Clamp( m_locomotion.CurrentSpeed() * 0.333f, 1, 3 ) * ( 1 + Mathf.Abs( dot ) ) * ( 1.1f - m_groundInfo.ParticleWeight * 0.9f );
        // Weight 0 gives gravity 0.1 and weight 1 gives 0.9.
        m_particleSystem.gravityModifier = m_groundInfo.ParticleWeight * 0.8f + 0.1f;
        // Lighter ground inherits more vehicle velocity: weight 0 gives 0.5 to 0.6, and weight 1
        // gives 0.1 to 0.12.
        m_inheritVelocityMinMaxCurve.constantMin = ( 1 - m_groundInfo.ParticleWeight ) * 0.4f + 0.1f;
        m_inheritVelocityMinMaxCurve.constantMax = m_inheritVelocityMinMaxCurve.constantMin * 1.2f;
        m_inheritVelocityModule.curve = m_inheritVelocityMinMaxCurve;

        m_particleSystem.startSize = m_groundInfo.ParticleSize * 0.333f + 0.1f;
    }

    private Color GetColor()
    {
        // A new random HSV variation of the ground colour is drawn on every call; without a track
        // the result is transparent.
        if( PlayManager.track != null )
        {
            Color c = PlayManager.track.groundInfo.GroundColor;

            float h,s,v;
            Color.RGBToHSV( c, out h, out s, out v );

            h += Random.Range( -m_colorVarianceH, m_colorVarianceH );
            s += Random.Range( -m_colorVarianceS, m_colorVarianceS );
            v += Random.Range( -m_colorVarianceV, m_colorVarianceV );

            c = Color.HSVToRGB( h, s, v );
            return c;
        }
        return Color.clear;
    }
}
