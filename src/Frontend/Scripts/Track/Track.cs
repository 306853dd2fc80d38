/*
 * Scene component for one track. It holds its serialized lighting colours, ground types and
 * terrain material, and finds its start marker, finish line and vehicle triggers among its
 * children in Awake. Awake also pushes trilight ambient settings and a global _OverallLight colour
 * to all shaders. Initialize must run later, once the player exists, to build the GroundInfo the
 * ground properties come from; until then groundInfo is null. ResetTrack resets every trigger
 * found in Awake.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace PelneviaIndustries
{
    /// <summary>
    /// This class represents a track with all its unique features.
    /// </summary>
    public class Track : MonoBehaviour
    {
        [SerializeField]
        private string m_name;

        [SerializeField]
        private float m_trackRotation = 0.0f;
        
        /// <summary>
        /// Order matters: entry i is weighted by splat channel i in GroundInfo, the RGBA channels
        /// of the first splat texture followed by those of the second.
        /// </summary>
        [SerializeField]
        [ReadOnly]
        private Ground[] m_grounds;

        [SerializeField]
        [ReadOnly]
        private Color m_sunLight;

        [SerializeField]
        [ReadOnly]
        private Color m_ambientLightHigh;

        [ReadOnly]
        [SerializeField]
        private Color m_ambientLightMid;

        [SerializeField]
        [ReadOnly]
        private Color m_ambientLightLow;

        [ReadOnly]
        [SerializeField]
        private float m_ambientIntensity = 1.0f;

        [ReadOnly]
        [SerializeField]
        private Material m_terrainMaterial;
        
        private TrackStartPosition m_startPosition;
        private TrackFinishLine m_finishLine;
        private VehicleTrigger[] m_vehicleTrigger;

        private GroundInfo m_groundInfo;
        
        /// <summary>
        /// Throws if no TrackStartPosition child was found in Awake, because GetComponentInChildren
        /// then returned null.
        /// </summary>
        public Transform StartTransform
        {
            get
            {
                return m_startPosition.transform;
            }
        }
        
        public Transform FinishTransform
        {
            get
            {
                return m_finishLine.transform;
            }
        }

        /// <summary>
        /// GroundInfo reads textures from this material only when constructed, so a new material
        /// only affects sampling after another Initialize.
        /// </summary>
        public Material terrainMaterial {
            get 
            {
                return m_terrainMaterial;
            }
            set 
            {
                m_terrainMaterial = value;
            }
        }

        public GroundInfo groundInfo
        {
            get 
            {
                return m_groundInfo;
            }
        }

        public float trackRotation
        {
            get 
            {
                return m_trackRotation;
            }
        }

        public Ground[] grounds {
            get 
            {
                return m_grounds;
            }
        }

        /// <summary>
        /// Hides the inherited Object.name: through a Track reference this returns the serialized
        /// m_name, not the GameObject's name.
        /// </summary>
        public string name {
            get 
            {
                return m_name;
            }
        }

        public Color sunLight {
            get 
            {
                return m_sunLight;
            }
        }

        public Color ambientLightHigh {
            get 
            {
                return m_ambientLightHigh;
            }
        }

        public Color ambientLightMid {
            get 
            {
                return m_ambientLightMid;
            }
        }

        public Color ambientLightLow {
            get 
            {
                return m_ambientLightLow;
            }
        }

        public float ambientIntensity 
        {
            get  
            {
                return m_ambientIntensity;
            }
        }

        public void ResetTrack()
        {
            // The trigger array is null before Awake runs. It includes every VehicleTrigger
            // subclass under the track, such as the finish line, but only on children active when
            // Awake ran.
            if (m_vehicleTrigger != null)
            {
                for (int i = 0; i < m_vehicleTrigger.Length; i++)
                {
                    m_vehicleTrigger[i].Reset();
                }
            }
        }

        void Awake()
        {
            m_startPosition = GetComponentInChildren<TrackStartPosition>();
            m_finishLine = GetComponentInChildren<TrackFinishLine>();
            m_vehicleTrigger = GetComponentsInChildren<VehicleTrigger>();

            // These are global scene render settings, so the last Track to wake decides the
            // ambient light.
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
            RenderSettings.ambientSkyColor = m_ambientLightHigh;
            RenderSettings.ambientEquatorColor = m_ambientLightMid;
            RenderSettings.ambientGroundColor = m_ambientLightLow;
            RenderSettings.ambientIntensity = m_ambientIntensity;

            // Set the global light factor
            Color overallLight = (ambientLightHigh + ambientLightMid + ambientLightLow) * 0.333f + sunLight * 0.9f;
            // Example: three ambient colours of 0.3 average to about 0.3, and a sun of 1 adds 0.9,
            // giving about 1.2 per channel, so values above 1 are possible. Alpha would sum the
            // same way, hence it is forced to 1.
            overallLight.a = 1;

            Shader.SetGlobalColor ("_OverallLight", overallLight);
        }

        public void Initialize () {
            // Needs PlayerManager.player and its locomotion to exist, and reads terrainMaterial
            // and grounds at this moment.
            m_groundInfo = new GroundInfo (this, PlayerManager.player.locomotion);
        }
    }
}
