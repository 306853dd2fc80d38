/*
 * Stores a list of audio clips, each with a probability weight and an intensity, and picks from it
 * in two ways. GetRandomClip draws a clip by weight and can steer the odds toward clips picked
 * less often. GetClipByIntensity finds the clips that bracket a requested intensity so a caller
 * can crossfade between them. Both call Initialize lazily to build normalized weights, usage
 * counters and an index array sorted by intensity, and OnEnable clears the flag so these caches
 * are rebuilt on the next call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace Audio
{
    [System.Serializable]
    public class AudioClipInfo
    {
        public AudioClip audioClip;
        public float probability = 1f;
        /// <summary>
        /// Field initializers run before the constructor, so an instance built by the constructor
        /// below ends with intensity 1.
        /// </summary>
        public float intensity = 2f;

        public AudioClipInfo()
        {
            audioClip = null;
            probability = 1f;
            intensity = 1f;
        }
    }

    [CreateAssetMenu(fileName = "newAudioClipGroup", menuName = "Pelnevia Industries/AudioClipGroup", order = 101)]
    public class AudioClipGroup : ScriptableObject
    {
        [SerializeField]
        protected List<AudioClipInfo> m_audioClips = new List<AudioClipInfo>();
        [SerializeField]
        private AudioMixerGroup m_mixerGroup;
        [SerializeField]
        private bool m_is3DSound;

        [SerializeField]
        [Header("Randomize Options")]
        private bool m_useAdvancedRandomizationBalance = false;
        /// <summary>
        /// Initialize sets m_probabilityBalance to one minus this value, so the two weights always
        /// add to 1.
        /// </summary>
        [SerializeField]
        [Range(0.1f, 0.9f)]
        private float m_usageBalance = 0.5f;

        private float[] m_audioClipRandomRange;
        private float[] m_audioClipNormalizedProbability;
        /// <summary>
        /// Per-clip pick counts, which GetRandomClip decays over time.
        /// </summary>
        private int[] m_audioClipUsage;

        private float m_probabilityBalance = 0.5f;
        private int m_usages;

        /// <summary>
        /// Indices into m_audioClips in ascending intensity order; the list itself is never
        /// reordered.
        /// </summary>
        private int[] m_intensityOrder;

        private bool m_initialized = false;

        public AudioMixerGroup MixerGroup { get { return m_mixerGroup; } }
        public bool Is3DSound { get { return m_is3DSound; } }

        
        private void OnEnable()
        {
            m_initialized = false;
        }

        /// <summary>
        /// Returns whichever bracketing clip is nearer, with ties going to the upper one. With
        /// clips at 1 and 3, a request of 1.5 returns the clip at 1 and a request of 2 returns the
        /// clip at 3.
        /// </summary>
        public AudioClip GetClipByIntensity(float intensity)
        {
            AudioClip clipA;
            AudioClip clipB;
            float intensityA;
            float intensityB;

            GetClipByIntensity(intensity, out clipA, out clipB, out intensityA, out intensityB);

            // if clipB is null or intensity is in the lower range of a real clipA
            if (clipB == null || (clipA != null && intensityB - intensity > intensity - intensityA))
                return clipA;
            else
                return clipB;
        }

        /// <summary>
        /// A is the clip with the highest intensity below the request, and B is the clip with the
        /// lowest intensity at or above it; each is null with intensity 0 where no such clip
        /// exists. With sorted intensities 1, 3 and 5, a request of 2 gives A=1 and B=3, 0.5 gives
        /// A=null and B=1, 6 gives A=5 and B=null, and an empty list gives both null.
        /// </summary>
        public void GetClipByIntensity(float intensity, out AudioClip clipA, out AudioClip clipB, out float intensityA, out float intensityB)
        {
            if (!m_initialized)
                Initialize();

            // Search for the closest point furthur in the array to the intensity
            // Order is from low -> high
            int maxIndex = 0;
            for (maxIndex = 0; maxIndex < m_intensityOrder.Length; maxIndex++)
            {
                if (m_audioClips[m_intensityOrder[maxIndex]].intensity >= intensity)
                    break;
            }

            int minIndex = maxIndex;
            // minIndex is only read when maxIndex is in range, and there it equals maxIndex.
            if (maxIndex == m_intensityOrder.Length)
                minIndex--;

            // minIndex is the lower check if the min point equals the maximum
            if (maxIndex == 0)
            {
                clipA = null;
                intensityA = 0f;
            }
            else
            {
                clipA = m_audioClips[m_intensityOrder[maxIndex - 1]].audioClip;
                intensityA = m_audioClips[m_intensityOrder[maxIndex - 1]].intensity;
            }

            // maximum index 
            if (maxIndex == m_intensityOrder.Length)
            {
                clipB = null;
                intensityB = 0f;
            }
            else
            {
                clipB = m_audioClips[m_intensityOrder[minIndex]].audioClip;
                intensityB = m_audioClips[m_intensityOrder[minIndex]].intensity;
            }
        }


        /// <summary>
        /// Subtracts each clip's share, in list order, from a uniform value below 1 and returns the
        /// clip that takes it below zero. An empty list, or one where every probability is 0, falls
        /// through to the error log and returns null.
        /// </summary>
        public AudioClip GetRandomClip()
        {
            if (!m_initialized)
                Initialize();

            if (m_useAdvancedRandomizationBalance)
            {
                float oneOverUsages = 1f;
                if (m_usages > 0)
                    oneOverUsages /= m_usages;

                for (int i = 0; i < m_audioClips.Count; i++)
                {
                    // Example: two clips at 0.5 each, both balances at 0.5, and clip 0 picked 3 of
                    // 4 times give 0.125 and 0.375. These normalize below to 0.25 and 0.75, so the
                    // overused clip becomes rarer.
                    m_audioClipRandomRange[i] = (m_audioClipNormalizedProbability[i] - (m_audioClipUsage[i] * oneOverUsages)) * m_usageBalance + m_audioClipNormalizedProbability[i] * m_probabilityBalance;
                }

                // Make sure not going to run out later if numbers are off, also they have to add up to 1
                float total = 0;
                for (int i = 0; i < m_audioClips.Count; i++)
                {
                    // Overused clips can get a negative weight; clamping it to 0 keeps them from
                    // shrinking other clips' ranges.
                    m_audioClipRandomRange[i] = Mathf.Max(0, m_audioClipRandomRange[i]);
                    total += m_audioClipRandomRange[i];
                }
                
                // normalize everything
                float factor = 1 / total;
                for (int i = 0; i < m_audioClips.Count; i++)
                {
                    m_audioClipRandomRange[i] *= factor;
                }
            }


            float checkValue = Random.Range(0f, 0.999999f);

            // subtract each clip's range until the check value drops below zero
            for (int i = 0; i < m_audioClips.Count; i++)
            {
                checkValue -= m_audioClipRandomRange[i];
                if (checkValue < 0)
                {
                    if (m_useAdvancedRandomizationBalance)
                    {
                        m_audioClipUsage[i]++;
                        m_usages++;

                        // After more than 30 picks, each count is scaled by 0.45 and rounded, and
                        // the total is recomputed. For example, counts 20 and 11 become 9 and 5
                        // with a total of 14, so recent picks weigh more.
                        if (m_usages > 30)
                        {
                            m_usages = 0;
                            for (int j = 0; j < m_audioClipUsage.Length; j++)
                            {
                                m_audioClipUsage[j] = Mathf.RoundToInt(m_audioClipUsage[j] * 0.45f);
                                m_usages += m_audioClipUsage[j];
                            }

                        }
                    }

                    return m_audioClips[i].audioClip;
                }
            }

            Debug.LogError("Error in randomization algorithm...");
            return null;
        }


        //Initilaize randomization indexes

        private void Initialize()
        {
            m_probabilityBalance = 1f - m_usageBalance;
            m_usages = 0;

            m_audioClipNormalizedProbability = new float[m_audioClips.Count];
            m_audioClipRandomRange = new float[m_audioClips.Count];
            m_audioClipUsage = new int[m_audioClips.Count];

            m_intensityOrder = new int[m_audioClips.Count];
            for (int i = 0; i < m_audioClips.Count; i++)
            {
                m_intensityOrder[i] = i;
            }

            // Sort Intensity order
            if (m_audioClips.Count > 1)
            {
                // Bubble sort of the index array; the strict comparison keeps clips with equal
                // intensity in list order.
                bool sortStage = true;
                while (sortStage)
                {
                    sortStage = false;
                    for (int i = 0; i < m_audioClips.Count - 1; i++)
                    {
                        // put the lower intensity first
                        if (m_audioClips[m_intensityOrder[i]].intensity > m_audioClips[m_intensityOrder[i + 1]].intensity)
                        {
                            int tempIndex = m_intensityOrder[i + 1];
                            m_intensityOrder[i + 1] = m_intensityOrder[i];
                            m_intensityOrder[i] = tempIndex;
                            sortStage = true;
                        }
                    }
                }
            }

            // Get the total proability so offsets can be calculated
            float totalProb = 0.000001f;

            // Starting at 0.000001 keeps the reciprocal finite when every probability is 0.
            for (int i = 0; i < m_audioClips.Count; i++)
            {
                totalProb += m_audioClips[i].probability;
            }

            // calculate the normalized probailbity factor once instead in the search loop and save cycles
            totalProb = 1 / totalProb;
            for (int i = 0; i < m_audioClips.Count; i++)
            {
                m_audioClipUsage[i] = 0;
                // Probabilities 1 and 3 give about 0.25 and 0.75; the plain draw reads these
                // ranges as its weights.
                m_audioClipNormalizedProbability[i] = m_audioClips[i].probability * totalProb;
                m_audioClipRandomRange[i] = m_audioClipNormalizedProbability[i];
            }

            m_initialized = true;
        }


    }
}
