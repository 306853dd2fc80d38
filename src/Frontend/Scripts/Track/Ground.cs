/*
 * Editor-created asset describing one ground type: grip, drag, particle settings and a debug
 * color, plus the audio group for it, all exposed through read-only properties. GroundInfo blends
 * several of these assets by terrain splat weights. Each value is therefore one part of a weighted
 * sum, not the final figure under a vehicle.
 */
using UnityEngine;
using PelneviaIndustries;

[CreateAssetMenu(fileName = "newGround", menuName = "Pelnevia Industries/Ground", order = 160)]
public class Ground : ScriptableObject
{
    /// <summary>
    /// The ground audio profile to use.
    /// </summary>
    [SerializeField]
    private GroundAudioGroup m_groundAudioGroup;

    /// <summary>
    /// A debug color.
    /// </summary>
    [SerializeField]
    private Color m_color = Color.grey;

    /// <summary>
    /// Range only limits the Inspector slider; code reading these fields gets whatever value was
    /// serialized.
    /// </summary>
    [Range(0f, 1f)]
    [SerializeField]
    private float m_grip = 0.8f;

    [Range(0f, 1f)]
    [SerializeField]
    private float m_drag = 0.2f;

    [Range(0f, 1f)]
    [SerializeField] 
    private float m_particleCount = 0.5f;

    [SerializeField]
    [Range(0f, 1f)] 
    private float m_particleWeight = 0.5f;

    [SerializeField] 
    [Range(0f, 1f)]
    private float m_particleSize = 0.5f;

    /// <summary>
    /// Alpha is blended along with the other channels in GroundInfo.
    /// </summary>
    public Color Color
    {
        get
        {
            return m_color;
        }
    }

    public float Grip
    {
        get
        {
            return m_grip;
        }
    }

    public float Drag
    {
        get
        {
            return m_drag;
        }
    }

    public float ParticleCount
    {
        get
        {
            return m_particleCount;
        }
    }

    public float ParticleWeight 
    {
        get 
        {
            return m_particleWeight;
        }
    }

    public float ParticleSize
    {
        get
        {
            return m_particleSize;
        }
    }

    public GroundAudioGroup GroundAudio
    {
        get
        {
            return m_groundAudioGroup;
        }
    }

    private void OnEnable()
    {
    }
}
