using UnityEngine;

public class Locomotion3DCurves
{
    // top speed is 15m/s*3.6 = 54km/h (probably a bit fast, but ok)

    // tuning the vehicle is done by stating whether the maximum or the minimum of speed, acceleration, handling, and grip is desired (ranging from
    // ‘0’ (minimum) to ‘1’ (maximum)).
    // the maximum or minimum of each parameter is calculated with the corresponding constants
    //
    // speed:
    private const float TOP_SPEED_MAX = 15.0f;
    /// <summary>
    /// Speed parameter 0..1 maps linearly onto 6..15 m/s; 0.5 gives 10.5 m/s.
    /// </summary>
    private const float TOP_SPEED_MIN = TOP_SPEED_MAX * 0.4f;//0.4=the ratio between min and max configuration

    // acceleration:
    private const float TOP_ACCELERATION_MAX = 100.0f;
    private const float TOP_ACCELERATION_MIN = TOP_ACCELERATION_MAX * 0.2f;//0.2=the ratio between min and max configuration

    // handling:
    private const float TOP_HANDLING_MAX = 70.0f;
    private const float TOP_HANDLING_MIN = 50.0f;

    private const float LOW_HANDLING_MAX = 30.0f;
    private const float LOW_HANDLING_MIN = 5.0f;

    // braking:
    private const float TOP_BRAKE_MAX = 22.0f;
    private const float TOP_BRAKE_MIN = 13.0f;

    private const float LOW_BRAKE_MAX = 3.0f;
    private const float LOW_BRAKE_MIN = 1.0f;

    // grip:
    private const float TOP_SLIDE_DRAG_MAX = 1.0f;
    private const float TOP_SLIDE_DRAG_MIN = TOP_SLIDE_DRAG_MAX * 0.998f;//0.998=the ratio between min and max configuration

    private const float LOW_SLIDE_DRAG_MAX = 0.95f;
    private const float LOW_SLIDE_DRAG_MIN = 0.85f;


    /// <summary>
    /// Each curve getter reads this parameter set, whose values are expected in 0..1, and builds a
    /// new AnimationCurve on every access.
    /// </summary>
    private LocomotionParameter m_parameter;

    public Locomotion3DCurves(LocomotionParameter parameter)
    {
        m_parameter = parameter;
    }
    #region	Value assignment

    //value assignment
    //1:speed xmax(m / s)
    public float MaxSpeed { get { return (m_parameter.speed * (TOP_SPEED_MAX - TOP_SPEED_MIN) + TOP_SPEED_MIN); } }
    //2:MaxAcceleration(m / s2)
    public AnimationCurve InputScaleAcceleration
    {//output the acceleration based on the actual car speed(use acceleration + speed as parameter)
        get
        {
            Keyframe[]	keyframes = new Keyframe[5];

            float maxSpeedAbsolute = (m_parameter.speed * (TOP_SPEED_MAX - TOP_SPEED_MIN) + TOP_SPEED_MIN);
            // Acceleration 1 with speed 0 gives 0.92, and acceleration 0 with speed 1 gives 0.08.
            // It stays above zero for inputs in 0..1, so key times keep rising.
            float breakpoint1 = (m_parameter.acceleration* 1.2f- m_parameter.speed * 0.2f)*0.6f+0.2f;
            float maxEnginePower = breakpoint1 * maxSpeedAbsolute;
            float breakpoint2 = 0.3f;

            // acceleration is turned up for better grip
            float maxAccelerationValue = TOP_ACCELERATION_MIN + m_parameter.acceleration * (TOP_ACCELERATION_MAX - TOP_ACCELERATION_MIN);
            // Grip 0..1 gives 0.7..1.0. A negative grip makes Sqrt return NaN.
            float factorA = Mathf.Sqrt(m_parameter.grip) * 0.3f + 0.7f;
            float factorB = 0.9f;

            // Example: speed 0.5, acceleration 0.5 and grip 0.25 give keys (0, 51), (1.575, 54),
            // (5.25, 30), (7.875, 7.5), (10.5, 0).
            keyframes[0] = new Keyframe(0.0f, 	maxAccelerationValue * factorA,	 	0.0f, 0.0f);
            keyframes[1] = new Keyframe(Mathf.Lerp(0.0f, maxEnginePower, breakpoint2), 	maxAccelerationValue * factorB,0.0f, 	0.0f);
            keyframes[2] = new Keyframe(breakpoint1 * maxSpeedAbsolute, 			maxAccelerationValue * 0.5f , 		0.0f, 	0.0f);
            keyframes[3] = new Keyframe(Mathf.Lerp(breakpoint1 * maxSpeedAbsolute, maxSpeedAbsolute, 0.5f), maxAccelerationValue * 0.125f, 	0.0f, 	0.0f);
            keyframes[4] = new Keyframe(maxSpeedAbsolute, 	0.0f, 	0.0f, 0.0f);

            AnimationCurve returnCurve = new AnimationCurve(keyframes);
            // Only the inner keys are smoothed. Both ends keep the zero tangents set above, so the
            // curve is flat at standstill and at top speed.
            returnCurve.SmoothTangents(1, 0.0f);
            returnCurve.SmoothTangents(2, 0.0f);
            returnCurve.SmoothTangents(3, 0.0f);

            return returnCurve;
        }
    }


    //3：MaxStreeringAngle（°）
    public AnimationCurve InputScaleSteer
    {
        get
        {
            Keyframe[] keyframes = new Keyframe[5];

            // control speed when turning is constant by basing this value on half of speed parameter, but never lower than a certain value

            float maxSpeedAbsolute = (m_parameter.speed + 1.5f) * (TOP_SPEED_MAX - TOP_SPEED_MIN) * 0.5f + TOP_SPEED_MIN;
            float breakpoint1 = m_parameter.handling * 0.6f + 0.2f;
            float breakpoint2 = 0.5f;
            float breakpoint3 = 0.5f;

            // The car will become more controllable if we drive slowly and/or if the handling parameter is high
            float tmp = LOW_HANDLING_MIN + (m_parameter.handling * (LOW_HANDLING_MAX - LOW_HANDLING_MIN));
            // This holds the difference to the top angle, so key 0 is 50..70 degrees and the last
            // key drops to tmp, which is 5..30 degrees.
            float maxSteerAngleMin = TOP_HANDLING_MIN + m_parameter.handling * (TOP_HANDLING_MAX - TOP_HANDLING_MIN) - tmp;
            float maxSteerAngleFactor = 0.9f;

            keyframes[0] = new Keyframe(0.0f, 	tmp + maxSteerAngleMin, 	0.0f, 		0.0f);
            keyframes[1] = new Keyframe(Mathf.Lerp(0.0f, breakpoint1 * maxSpeedAbsolute, breakpoint2), tmp + maxSteerAngleMin * maxSteerAngleFactor, 0.0f, 0.0f);

            keyframes[2] = new Keyframe(breakpoint1 * maxSpeedAbsolute, 			tmp + maxSteerAngleMin * 0.5f, 0.0f, 	0.0f);
            keyframes[3] = new Keyframe(Mathf.Lerp(breakpoint1 * maxSpeedAbsolute, maxSpeedAbsolute, breakpoint3), tmp + maxSteerAngleMin * 0.125f, 0.0f, 0.0f);
            keyframes[4] = new Keyframe(maxSpeedAbsolute, 	tmp, 		0.0f, 	0.0f);

            var retCurve = new AnimationCurve(keyframes);

            retCurve.SmoothTangents(1, 0.0f);
            retCurve.SmoothTangents(2, 0.0f);
            retCurve.SmoothTangents(3, 0.0f);

            return retCurve;
        }
    }


    //4：MaxBrake（m/s2）
    public AnimationCurve InputScaleBrake //breaking factors define how fast/well car starts to brake by calculation input values normalized values are straight clips
    {
        get
        {
            Keyframe[] keyframes = new Keyframe[4];

            // a steep curve means, the braking happens early. This abrupt breaking may avoid the vehicle spinning around when
            // presed in a curve

            float maxSpeedAbsolute = (m_parameter.speed + 1.0f) * (TOP_SPEED_MAX - TOP_SPEED_MIN) * 0.5f + TOP_SPEED_MIN;
            // Runs from 0.2 when braking and handling are 1 up to 0.4 when both are 0.
            float breakpoint1 = (2.0f - m_parameter.braking - m_parameter.handling) * 0.5f * 0.2f + 0.2f;
            // Grip 0..1 scales this by 1.25..0.75. For inputs in 0..1 it stays above zero and
            // below maxSpeedAbsolute, so the slopes below never divide by zero.
            float breakpoint2 = breakpoint1 * maxSpeedAbsolute * (2.5f - m_parameter.grip) * 0.5f;
            float breakpoint3 = 0.5f;

            // grip defines how well large base of tire is affected
            float gripFactor = m_parameter.grip * 0.5f + 0.5f;

            // braking force is defined by braking parameter
            float maxBrakeValue1 = gripFactor * (LOW_BRAKE_MIN + m_parameter.braking * (LOW_BRAKE_MAX - LOW_BRAKE_MIN));
            // Stored as the rise over the low value, so the last key lands on the full top brake
            // value.
            float maxBrakeValue2 = gripFactor *  (TOP_BRAKE_MIN + m_parameter.braking * (TOP_BRAKE_MAX - TOP_BRAKE_MIN)) - maxBrakeValue1;
            float breakFactor = 0.9f;
            float mixFactor = 0.85f;

            // Example: speed, braking, handling and grip all 0.5 give keys at 0, 1.9125, 3.825 and
            // 12.75 m/s.
            keyframes[0] = new Keyframe(0.0f, 			maxBrakeValue1, 						0.0f, 		0.0f);
            keyframes[1] = new Keyframe(Mathf.Lerp(0.0f, breakpoint2, breakpoint3), maxBrakeValue1 + maxBrakeValue2 * breakFactor, 0.0f, 		0.0f);
            keyframes[2] = new Keyframe(breakpoint2, 	 maxBrakeValue1 + maxBrakeValue2 * mixFactor, 					0.0f, 		0.0f);
            keyframes[3] = new Keyframe(maxSpeedAbsolute, 		        maxBrakeValue1 + maxBrakeValue2, 						0.0f, 		0.0f);

            // Keys 0 and 1 get straight-line slopes, so the first two segments are linear. Only
            // key 2 is smoothed afterwards.
            keyframes[0].outTangent = (keyframes[1].value - keyframes[0].value) / (keyframes[1].time - keyframes[0].time);
            keyframes[1].outTangent = (keyframes[2].value - keyframes[1].value) / (keyframes[2].time - keyframes[1].time);
            keyframes[1].inTangent = keyframes[1].outTangent;

            var retCurve = new AnimationCurve(keyframes);

            retCurve.SmoothTangents(2, 0.0f);

            return retCurve;
        }
    }


    //5：MaxCornerDrag（sliding parameter：smaller means bigger sliding
    public AnimationCurve SlideDragBasedOnSpeed //SlideDragBasedOnSpeed defines drag factor at current velocity
    {
        get
        {
            Keyframe[] keyframes = new Keyframe[3];

            float maxSpeedAbsolute = m_parameter.speed * (TOP_SPEED_MAX - TOP_SPEED_MIN) + TOP_SPEED_MIN;
            float breakpoint1 = m_parameter.grip * 0.4f + 0.3f;

            float dragForSpeedResult = LOW_SLIDE_DRAG_MIN + (m_parameter.grip * (LOW_SLIDE_DRAG_MAX - LOW_SLIDE_DRAG_MIN));
            // Kept as a difference, so key 0 equals the top drag of 0.998..1.0 and the last key
            // equals the low drag of 0.85..0.95.
            float dragForSpeedResult2 = TOP_SLIDE_DRAG_MIN + m_parameter.grip * (TOP_SLIDE_DRAG_MAX - TOP_SLIDE_DRAG_MIN) - dragForSpeedResult;

            keyframes[0] = new Keyframe(0.0f, 		dragForSpeedResult + dragForSpeedResult2, 	0.0f, 0.0f);
            keyframes[1] = new Keyframe(breakpoint1 * maxSpeedAbsolute, dragForSpeedResult + dragForSpeedResult2 * 0.5f, 0, 0);
            keyframes[2] = new Keyframe(maxSpeedAbsolute, 		dragForSpeedResult, 						0, 0);

            // This is 2.5 times the slope from first to last key. With grip 0.5 the slope is 2.5 *
            // -0.099 / 10.5, about -0.0236.
            keyframes[1].outTangent = 2.5f * ((keyframes[2].value) - (keyframes[0].value)) / (keyframes[2].time - keyframes[0].time);
            keyframes[1].inTangent = keyframes[1].outTangent;

            return new AnimationCurve(keyframes);
        }
    }
    #endregion
}
