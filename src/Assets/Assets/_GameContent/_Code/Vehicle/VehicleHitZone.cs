/*
 * Exposes an impact scale, set in the Inspector, as a read-only value.
 */
using UnityEngine;

public class VehicleHitZone : MonoBehaviour
{
    [SerializeField]
    private float m_impactScale;

    public float ImpactScale
    {
        get { return m_impactScale; }
    }

}
