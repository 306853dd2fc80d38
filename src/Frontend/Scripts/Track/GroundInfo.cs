/*
 * Finds the ground properties under a vehicle by sampling the track's terrain splat textures at
 * the locomotion's rear ground-contact UV and blending the matching Ground assets. The constructor
 * takes the splat textures and the ground list from the track once. Each public getter then calls
 * UpdateIfNeeded, which at most once per frame resamples the eight splat channels into
 * m_groundWeights and recomputes every blended value. Several reads in one frame therefore share
 * one sample.
 */
using UnityEngine;

namespace PelneviaIndustries
{
    /// <summary>
    /// This class provides utilities to sample track information at the specified position.
    /// </summary>
    public class GroundInfo
    {
        /// <summary>
        /// Property IDs are resolved once, so material lookups avoid hashing the name strings each
        /// time.
        /// </summary>
        private static readonly int c_propertyID_SplatTex0 = Shader.PropertyToID("_SplatTex0");
        private static readonly int c_propertyID_SplatTex1 = Shader.PropertyToID("_SplatTex1");
        private static readonly int c_propertyID_NoiseTex = Shader.PropertyToID("_NoiseTex");

        private ILocomotion m_locomotion;

        private Texture2D m_splat0;
        private Texture2D m_splat1;

        private Ground[] m_grounds;
        /// <summary>
        /// One weight per splat channel: RGBA of the first texture fill slots 0 to 3, RGBA of the
        /// second fill slots 4 to 7. m_grounds must have no more than eight entries, since each
        /// index reads this array.
        /// </summary>
        private float[] m_groundWeights = new float[8];

        /// <summary>
        /// Compared with Time.frameCount, so the first query on each later frame triggers a
        /// recompute.
        /// </summary>
        private int m_lastFrame = 0;

        private Color m_groundColor;
        private float m_grip;
        private float m_drag;

        private float m_particleCount;
        private float m_particleWeight;
        private float m_particleSize;
            
        public GroundInfo(Track track, ILocomotion locomotion)
        {
            m_locomotion = locomotion;

            Material mat = track.terrainMaterial;
            
            // The textures must be Texture2D for these casts, and readable, because GetPixel later
            // reads them on the CPU.
            m_splat0 = (Texture2D) mat.GetTexture(c_propertyID_SplatTex0);
            m_splat1 = (Texture2D) mat.GetTexture(c_propertyID_SplatTex1);
            Texture2D noise = (Texture2D) mat.GetTexture(c_propertyID_NoiseTex);

            m_grounds = track.grounds;
        }

        public GroundAudioGroup GroundAudioGroup
        {
            get
            {
                UpdateIfNeeded();
                return null;
            }
        }

        public float Grip
        {
            get
            {
                UpdateIfNeeded();
                return m_grip;
            }
        }

        public float Drag
        {
            get 
            {
                UpdateIfNeeded();
                return m_drag;
            }
        }

        public Color GroundColor
        {
            get 
            {
                UpdateIfNeeded();
                return m_groundColor;
            }
        }

        public float ParticleCount {
            get 
            {
                UpdateIfNeeded();
                return m_particleCount;
            }
        }

        public float ParticleWeight
        {
            get 
            {
                UpdateIfNeeded();
                return m_particleWeight;
            }
        }

        public float ParticleSize {
            get 
            {
                UpdateIfNeeded();
                return m_particleSize;
            }
        }

        private void UpdateIfNeeded() {
            // Example: Grip and Drag read in the same frame sample the splat maps once; the second
            // read returns the cached value.
            if (Time.frameCount > m_lastFrame) {
                UpdateGroundWeights (m_locomotion.RearHitGroundUV);

                m_grip = 0.0f;
                m_drag = 0.0f;
                m_particleCount = 0.0f;
                m_particleWeight = 0.0f;
                m_particleSize = 0.0f;

                m_groundColor = Color.black;

                // Each value is the weighted sum over grounds, and null entries add nothing. E.g.
                // weights 0.75 and 0.25 with grips 0.8 and 0.4 give 0.6 + 0.1 = 0.7. The weights
                // are not normalised, so channels summing below one scale every result down.
                for (int i = 0; i < m_grounds.Length; i++) {
                    if (m_grounds[i] != null) {
                        m_grip += m_groundWeights[i] * m_grounds[i].Grip;
                        m_drag += m_groundWeights[i] * m_grounds[i].Drag;
                        m_particleCount += m_groundWeights[i] * m_grounds[i].ParticleCount;
                        m_particleWeight += m_groundWeights[i] * m_grounds[i].ParticleWeight;
                        m_particleSize += m_groundWeights[i] * m_grounds[i].ParticleSize;
                        m_groundColor += m_groundWeights[i] * m_grounds[i].Color;
                    }
                }

                m_lastFrame = Time.frameCount;
            }
        }

        /// <summary>
        /// Computes the ground weights using the termain splat textures.
        /// </summary>
        private void UpdateGroundWeights (Vector2 uv) {
            if (m_splat0 != null) {
                // UV maps to a pixel by rounding, e.g. u 0.5 on a 512-wide texture reads column
                // 256. A UV of 1 gives the width itself, which GetPixel clamps or wraps according
                // to the texture's wrap mode.
                Color c0 = m_splat0.GetPixel (Mathf.RoundToInt(uv.x * m_splat0.width), Mathf.RoundToInt(uv.y * m_splat0.height));

                m_groundWeights [0] = c0.r;
                m_groundWeights [1] = c0.g;
                m_groundWeights [2] = c0.b;
                m_groundWeights [3] = c0.a;

                if (m_splat1 != null) {
                    Color c1 = m_splat1.GetPixel (Mathf.RoundToInt(uv.x * m_splat1.width), Mathf.RoundToInt(uv.y * m_splat1.height));

                    m_groundWeights [4] = c1.r;
                    m_groundWeights [5] = c1.g;
                    m_groundWeights [6] = c1.b;
                    m_groundWeights [7] = c1.a;
                } else {
                    // Without a second splat texture, grounds 4 to 7 get zero weight.
                    m_groundWeights [4] = 0;
                    m_groundWeights [5] = 0;
                    m_groundWeights [6] = 0;
                    m_groundWeights [7] = 0;
                }
            } else {
                // Without a first splat texture, slots 0 to 3 are zeroed and the second texture is
                // not sampled.
                m_groundWeights [0] = 0;
                m_groundWeights [1] = 0;
                m_groundWeights [2] = 0;
                m_groundWeights [3] = 0;
            }
        }
    }
}
