/*
 * Plays a looping crossfade between two clips of an AudioClipGroup, chosen by an intensity the
 * caller sets. Awake creates two child AudioSources, and Play starts the BlendLoops coroutine.
 * Each frame, BlendLoops asks the group for the clips bracketing the intensity, keeps the lower
 * clip on source A and the upper on source B, and splits the volume between them linearly.
 * SetIntensity and SetVolume only store values that the next loop pass reads, and Stop ends the
 * coroutine and stops both sources.
 */
using UnityEngine;
using System.Collections;

namespace Audio
{
    public class BlendedAudioSource : MonoBehaviour
    {
        [SerializeField]
        private AudioClipGroup  m_audioClipGroup;

        private AudioSource     m_sourceA;
        private AudioSource     m_sourceB;

        private float           m_intensity;

        [SerializeField]
        private float           m_volumeScale   = 1;
        private float           m_volume        = 1;

        public bool             IsPlayingLoop { get; private set; }

        /// <summary>
        /// The clip group must be assigned before Awake, since CreateAudioSource reads its mixer
        /// group and 3D flag.
        /// </summary>
        private void Awake()
        {
            m_sourceA = CreateAudioSource();
            m_sourceB = CreateAudioSource();
        }

        private void OnEnable()
        {
            IsPlayingLoop = false;
        }


        public void SetIntensity(float intensity)
        {
            m_intensity = intensity;
        }

        public void SetVolume(float volume)
        {
            m_volume = volume;
        }

        public void Play()
        {
            // The flag prevents a second loop from starting; BlendLoops sets it on its first step.
            if (!IsPlayingLoop)
                StartCoroutine("BlendLoops");
        }

        public void Stop()
        {
            IsPlayingLoop = false;
            // Stopping by name matches the string-based start in Play.
            StopCoroutine("BlendLoops");
            m_sourceA.Stop();
            m_sourceB.Stop();
        }

        private AudioSource CreateAudioSource()
        {
            GameObject gameobject = new GameObject(gameObject.name + "_" + GetType().Name + "_audioSource");
            gameobject.transform.parent = transform;
            gameobject.transform.localPosition = Vector3.zero;
            gameobject.transform.localScale = Vector3.one;
            AudioSource source = gameobject.AddComponent<AudioSource>();
            source.minDistance = 5f;
            source.maxDistance = 500f;
            source.outputAudioMixerGroup = m_audioClipGroup.MixerGroup;
            // Groups flagged as 3D get full spatial blend; all others play as 2D.
            source.spatialBlend = m_audioClipGroup.Is3DSound ? 1f : 0f;
            source.loop = true;

            return source;
        }



        private IEnumerator BlendLoops()
        {
                       
            IsPlayingLoop = true;

            AudioClip clip1 = null;
            AudioClip clip2 = null;

            int clipA_ID = 0;
            int clipB_ID = 0;
            int clip1_ID = 0;
            int clip2_ID = 0;

            m_sourceA.volume = 1;
            m_sourceB.volume = 1;

            while (IsPlayingLoop)
            {

                float intensity1;
                float intensity2;

                // Get the clips surrounding the current intensity
                m_audioClipGroup.GetClipByIntensity(m_intensity, out clip1, out clip2, out intensity1, out intensity2);

                // When the new lower clip is the one B holds, or the new upper clip is the one A
                // holds, the check below swaps both sources and IDs. That clip then keeps playing
                // without a restart, which happens as the intensity crosses a clip's value.
                clip1_ID = GetClipID(clip1);
                clip2_ID = GetClipID(clip2);


                // Check if the new request is going to crossFade
                if (
                    (clip1_ID == clipB_ID && clip1_ID != 0) ||
                    (clip2_ID == clipA_ID && clip2_ID != 0)
                )
                {
                    // Crossfade,  flip all the source and clip ID's
                    int tempClipID = clipA_ID;
                    AudioSource tempSource = m_sourceA;

                    clipA_ID = clipB_ID;
                    m_sourceA = m_sourceB;

                    clipB_ID = tempClipID;
                    m_sourceB = tempSource;
                }

                // if its different from clipA Then try to load it to the A source
                if (clip1_ID != clipA_ID)
                {
                    // if the value is 0 then no clip was needed 
                    if (clip1_ID != 0)
                    {
                        // Only a changed clip is assigned and restarted, so a steady intensity
                        // leaves playback untouched.
                        m_sourceA.clip = clip1;
                        clipA_ID = clip1_ID;
                        m_sourceA.Play();
                    }

                    // need to reset the source A
                    else
                    {
                        m_sourceA.Stop();
                        clipA_ID = 0;
                    }

                }

                // same thing
                if (clip2_ID != clipB_ID)
                {
                    if (clip2_ID != 0)
                    {
                        m_sourceB.clip = clip2;
                        clipB_ID = clip2_ID;
                        m_sourceB.Play();
                    }

                    // need to reset the source B
                    else
                    {
                        m_sourceB.Stop();
                        clipB_ID = 0;
                    }
                }

                // adjust the volumes
                if (clipA_ID == 0)
                {
                    // With only one clip present, the other source is muted and the present one
                    // gets the full volume.
                    m_sourceA.volume = 0;
                    m_sourceB.volume = m_volume * m_volumeScale;
                }

                else if (clipB_ID == 0)
                {
                    m_sourceA.volume = m_volume * m_volumeScale;
                    m_sourceB.volume = 0;
                }

                else
                {
                    float totalVolume = m_volume * m_volumeScale;

                    // B's share grows linearly from the lower to the upper intensity. With a total
                    // of 1, intensities 1 and 3, and a request of 2.5, B gets 0.75 and A gets
                    // 0.25.
                    m_sourceB.volume = totalVolume * (m_intensity - intensity1) / (intensity2 - intensity1);
                    m_sourceA.volume = totalVolume - m_sourceB.volume;
                }

                // Yielding null reruns the loop once per frame while IsPlayingLoop stays true.
                yield return null;
            }

        }


        // returns the ID of the indpexed value use to simplify comparison, return 0 if the clip is null
        private int GetClipID(AudioClip clip)
        {
            // 0 stands for "no clip" in every comparison in BlendLoops.
            return clip != null ? clip.GetInstanceID() : 0;
        }


        
    }

        
}
