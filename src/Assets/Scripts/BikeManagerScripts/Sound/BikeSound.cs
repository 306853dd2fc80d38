/*
 * Drives bike sounds from the player's locomotion: a wind loop whose volume and blend follow
 * smoothed speed, a freewheel click coroutine paced by speed and throttle, and one-shot biker
 * sounds on crash and loss of control. Event subscriptions switch with the run state: OnRun starts
 * the sounds and swaps the listener to ExitPlayMode, which stops them and swaps back. Locomotion
 * is fetched on the first Update after start, which also subscribes the crash events, and
 * OnDisable removes every listener and clears it.
 */
using System.Collections;
using UnityEngine;

using Audio;


public class BikeSound : MonoBehaviour
{
    [SerializeField]
    private BlendedAudioSource  m_windAudio;
    [SerializeField]
    private AudioClipGroup      m_freewheelClickAudioGroup;
    [SerializeField]
    private AudioClipGroup      m_bikerFreefallSounds;
    [SerializeField]
    private AudioClipGroup      m_bikerHitSounds;
    [SerializeField]
    private AudioClipGroup      m_bikerGroan;

    private LoopAudioSource     m_groundAudio;

    private ILocomotion  m_locomotion;

    private bool  m_enabled;
    
    private float m_speed            = 0;
    private float m_acceleration     = 0;
    private float m_smoothSpeed      = 0;
    
    [SerializeField]
    private float m_clickFrequency  = 1.5f;
    [SerializeField]
    private float m_clickVolume     = 0.5f;

    private float m_grip            = 1;


    private void OnEnable()
    {
        m_enabled = false;
        EventManager.AddListener(EventCollection.OnRun, StartSound);
    }
    
    private void OnDisable()
    {
        EventManager.RemoveListener(EventCollection.OnRun, StartSound);
        EventManager.RemoveListener(EventCollection.ExitPlayMode, EndSound);
        EventManager.RemoveListener(EventCollection.OnPhysicalCrash, OnCrash);
        EventManager.RemoveListener(EventCollection.OnLoseControl,   OnLoseControl);
        // Clearing this makes Update fetch locomotion again and resubscribe the crash events after
        // the next start.
        m_locomotion = null;
    }

    public void StartSound()
    {
        m_enabled = true;
        m_windAudio.Play();
        StartCoroutine("FreewheelClicks");

        EventManager.RemoveListener(EventCollection.OnRun, StartSound);
        EventManager.AddListener(EventCollection.ExitPlayMode, EndSound);
    }

    public void EndSound()
    {
        m_enabled = false;
        m_windAudio.Stop();
        StopCoroutine("FreewheelClicks");

        EventManager.AddListener(EventCollection.OnRun, StartSound);
        EventManager.RemoveListener(EventCollection.ExitPlayMode, EndSound);
    }

    public void Update()
    {
        if (!m_enabled)
            return;

        // data collection
        if (m_locomotion == null)
        {
            m_locomotion = PlayerManager.player.locomotion;

            EventManager.AddListener(EventCollection.OnPhysicalCrash, OnCrash);
            EventManager.AddListener(EventCollection.OnLoseControl,   OnLoseControl);
        }
        
        m_speed        = m_locomotion.CurrentSpeed();
        m_acceleration = m_locomotion.InputAccelerate;
        m_grip         = m_locomotion.RearParticleEmission;

        // Each frame closes deltaTime*2 of the gap, about 3% at 60 fps, so the wind follows speed
        // with a lag.
        m_smoothSpeed = Mathf.Lerp(m_smoothSpeed, m_speed, Time.deltaTime * 2);

        // update audio sources
        UpdateWindSound();
    }


    // WIND SOUND
    private void UpdateWindSound()
    {
        // A smoothed speed of 20 gives volume 1, and the same speed selects the blended clips as
        // their intensity.
        m_windAudio.SetVolume(m_smoothSpeed * 0.05f);
        m_windAudio.SetIntensity(m_smoothSpeed);
    }

    /// <summary>
    /// The groan and hit sounds play for every crash reason, since no branch of the switch returns.
    /// </summary>
    private void OnCrash()
    {
        switch (m_locomotion.LastCrashReason)
        {
            case CrashReason.OutOfBounds:
                // outOfBounds
                break;
            case CrashReason.ObstacleHit:
                // obstactle sound here
                break;
            case CrashReason.ExternalTrigger:
                // external trigger
                break;

            // This should be handled by on loose control
            case CrashReason.ExtremSlope:
            case CrashReason.FallHeight:
            case CrashReason.FallTime:
                break;
            case CrashReason.BottomOut:
                break;
            default:
                break;
        }

        SoundFXPlayer.PlayOnce(m_bikerGroan, 1);
        SoundFXPlayer.PlayOnce(m_bikerHitSounds, 1);
    }

    private void OnLoseControl()
    {
        switch (m_locomotion.LastCrashReason)
        {
            case CrashReason.ExtremSlope:
            case CrashReason.FallHeight:
            case CrashReason.FallTime:
            case CrashReason.OutOfBounds:
                // Only these four reasons (extreme slope, fall height, fall time and out of
                // bounds) play the freefall sound.
                SoundFXPlayer.PlayOnce(m_bikerFreefallSounds, 1);
                break;
            default:
                break;
        }
    }

    // FREEWHEEL CLICKS LOOP
    IEnumerator FreewheelClicks()
    {
        float volume = 0;
        while (true)
        {
            if (m_speed > 0.2f)
            {
                // Clicks sound only while coasting. Volume falls as throttle rises, and a click is
                // skipped below 20% of m_clickVolume, which happens from throttle 0.8 upward.
                volume = Mathf.Clamp01(1 - m_acceleration) * m_clickVolume;
                
                if (volume > 0.2f * m_clickVolume)
                {
                    SoundFXPlayer.PlayOnce(m_freewheelClickAudioGroup, volume);
                }

            }
            // The interval is 1 divided by frequency, speed and the throttle factor, clamped to
            // 0.02–1 s; frequency 1.5, speed 10 and no throttle give about 0.067 s. At zero speed,
            // or throttle of 2/3 and above, the divisor is 0, so the float result is infinite and
            // clamps to 1 s.
            float clickTimeout = Mathf.Clamp((1 / (m_clickFrequency * m_speed * (1 - Mathf.Clamp01(m_acceleration * 1.5f)))), 0.02f, 1);
            yield return new WaitForSeconds(clickTimeout);
        }
    }
}
