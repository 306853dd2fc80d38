/*
 * Produces a per-vertex ambient occlusion colour by raycasting over an upward dome above a sample
 * point. A shared instance is configured through GetVertexAOCreator. GetAO counts, ring by ring,
 * the rays that hit the collision layers, weights the unobstructed ones by a height gradient
 * colour, then normalises, applies a power curve and clamps to a floor per channel. Ray directions
 * are built around world up; the normal only offsets the start point. A random offset per ring
 * makes results vary between calls.
 */
using UnityEngine;

public class VertexAmbientOcclusion
{
    private static VertexAmbientOcclusion s_instance;

    [SerializeField]
    private Gradient m_ambientGradient;

    [SerializeField]
    private float m_ambientOcclusionDist = 10;

    [SerializeField]
    private float m_ambientOcclusionPower = 1.5f;

    [SerializeField]
    private float m_ambientOcclusionMax = 0.9f;

    [SerializeField]
    private LayerMask m_aoCollisionLayerMask;

    private bool m_initialized = false;

    public static VertexAmbientOcclusion GetVertexAOCreator( float aoMaxDistance, float aoPower, float aoMaxValue, Gradient ambientGradient, LayerMask aoCollisionLayerMask )
    {
        // Every call overwrites all settings on the single shared instance, so all users get the
        // last configuration passed in.
        if( s_instance == null )
        {
            s_instance = new VertexAmbientOcclusion();
        }

        s_instance.m_ambientOcclusionDist = aoMaxDistance;
        s_instance.m_ambientOcclusionPower = aoPower;
        s_instance.m_ambientOcclusionMax = aoMaxValue;
        s_instance.m_ambientGradient = ambientGradient;
        s_instance.m_aoCollisionLayerMask = aoCollisionLayerMask;
        s_instance.m_initialized = true;
        return s_instance;
    }

    //-------------------------------------------------------------------------
    public Color32 GetAO( Vector3 samplePosition, bool previewQuality )
    {
        return GetAO( samplePosition, Vector3.up, previewQuality );
    }

    //-------------------------------------------------------------------------
    public Color32 GetAO( Vector3 samplePosition, Vector3 sampleNormal, bool previewQuality )
    {
        // Preview quality skips all raycasting and returns plain white.
        if( previewQuality )
        {
            return Helper.Color32Predefined.white;
        }

        // Samples are to far away, so move new sample pos half a unit away from the ground in normal direction
        samplePosition += sampleNormal * 0.5f;

        RaycastHit hit;

        // Full quality uses 9 rays per ring and a height step of 89/9 ≈ 9.89°.
        int rayAngleSteps = previewQuality ? 3 : 9;
        int rayHeightSteps = previewQuality ? 2 : 9;

        // Raycast in a hemispherical dome from center to top
        int heightDegree = 89;

        // 360/9 gives 40° between the rays of a ring.
        float angularIncrement = 360f / ( previewQuality ? 3f : rayAngleSteps );
        float heightStep = heightDegree / ( previewQuality ? 2f : rayHeightSteps );

        Color32 resColor = Helper.Color32Predefined.magenta;
        Vector3 resAOColor = Vector3.zero;
        Vector3 colorMultiply = Vector3.zero;

        Vector3 raycastTotal = Vector3.zero;
        Vector3 raycastWeighted = Vector3.zero;

        int totalShortRaysWeighted = 0;
        int totalShortRays = 0;
        int totalRaysInStep = 0;

        float rayDirX, rayDirZ, angle, rayDirY, heightAngle;
        float noiseStart = 0;
        float heightNoise = Mathf.Deg2Rad * (90 / (float)heightDegree);

        for( float currentHeightDeg = 0; currentHeightDeg <= heightDegree; currentHeightDeg += heightStep )
        {
            // Handle Hight angle
            angle = Mathf.Deg2Rad * ( currentHeightDeg );
            // Height 0 points straight up (rayDirY = 1, no horizontal part); larger heights tilt
            // the ray toward the horizon.
            heightAngle = Mathf.Sin( angle );
            rayDirY = Mathf.Cos( angle );

            // Handle colourMultiply
            if( previewQuality )
            {
                colorMultiply.x = 1;
                colorMultiply.y = colorMultiply.x;
                colorMultiply.z = colorMultiply.x;
            }
            else
            {
                // The gradient is sampled by ring height from 0 (straight up) to 1 (89°) and gives
                // each colour channel its own weight for that ring.
                Color gradColorMult = m_ambientGradient.Evaluate( currentHeightDeg / heightDegree );
                colorMultiply.x = gradColorMult.r;
                colorMultiply.y = gradColorMult.g;
                colorMultiply.z = gradColorMult.b;
            }

            // Raycast in 360 degrees circle around center (vertical axis)
            // But only do 1 step for the very first base layer. In this case start and stepvalue will be different
            totalRaysInStep = currentHeightDeg > 0 ? rayAngleSteps : 1;
            totalShortRays = 0;

            // Random rotation of up to 10° (a quarter of 40°) for each ring, so repeated calls at
            // one point can differ slightly.
            noiseStart = Random.Range( 0, angularIncrement * 0.25f );
            // At height 0 the limit is 1°, so this loop runs once and casts the single vertical
            // ray; other rings cast rays at 0°, 40°, … 320°.
            for( float currentAngleDeg = 0; currentAngleDeg < ( currentHeightDeg > 0 ? 360 : 1 ); currentAngleDeg += angularIncrement )
            {
                angle = Mathf.Deg2Rad * ( currentAngleDeg + noiseStart );
                rayDirX = Mathf.Sin( angle ) * heightAngle;
                rayDirZ = Mathf.Cos( angle ) * heightAngle;

                // Line only needed to check if something is hovering above (between sample point and the given distance)
                if( Physics.Raycast( samplePosition - new Vector3( rayDirX, rayDirY, rayDirZ ) * 2, new Vector3( rayDirX, rayDirY, rayDirZ ), out hit, m_ambientOcclusionDist, m_aoCollisionLayerMask, QueryTriggerInteraction.Ignore ) )
                {
                    // The ray starts 2 units behind the sample point along its direction and is
                    // m_ambientOcclusionDist long. With the default of 10 it reaches about 8 units
                    // past the point, and any hit counts the ray as blocked.
                    totalShortRays++;
                }
            }

            // For example, a ring of 9 rays with 3 hits and a white gradient adds 6 to the
            // weighted sum and 9 to the total.
            raycastWeighted += colorMultiply * ( totalRaysInStep - totalShortRays );
            raycastTotal += colorMultiply * ( totalRaysInStep );
            totalShortRaysWeighted += totalShortRays;
        }

        float numScans = ( ( rayAngleSteps - 1 ) * rayHeightSteps + 1 );

        // Turns each channel into the weighted share of open rays, from 0 to 1.
        raycastWeighted.x *= ( 1f / raycastTotal.x );
        raycastWeighted.y *= ( 1f / raycastTotal.y );
        raycastWeighted.z *= ( 1f / raycastTotal.z );

        // For example, share 0.5 with power 1.5 gives 0.354; with max 0.9 the floor is 0.1, so a
        // fully blocked channel becomes 0.1 rather than 0.
        raycastWeighted.x = Mathf.Max( 1 - m_ambientOcclusionMax, Mathf.Pow( raycastWeighted.x, m_ambientOcclusionPower ) );
        raycastWeighted.y = Mathf.Max( 1 - m_ambientOcclusionMax, Mathf.Pow( raycastWeighted.y, m_ambientOcclusionPower ) );
        raycastWeighted.z = Mathf.Max( 1 - m_ambientOcclusionMax, Mathf.Pow( raycastWeighted.z, m_ambientOcclusionPower ) );

        // For example, 0.354 × 255 rounds to 90. Alpha is always opaque.
        resColor = new Color32( (byte)Mathf.RoundToInt( raycastWeighted.x * 255 ), (byte)Mathf.RoundToInt( raycastWeighted.y * 255 ), (byte)Mathf.RoundToInt( raycastWeighted.z * 255 ), (byte)255 );

        return resColor;
    }
}
