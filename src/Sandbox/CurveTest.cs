/*
 * Turns six normalized slider values into locomotion curves shown in the inspector.
 * ExecuteInEditMode lets OnEnable rebuild them outside play mode, and during play RefreshCurve
 * also pushes the same values to this object's ILocomotion.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CurveTest : MonoBehaviour 
{
	public AnimationCurve curveSteer;
	public AnimationCurve curveAcceleration;
	public AnimationCurve curveBraking;
	public AnimationCurve curveSlideDrag;
	
	[Range(0f, 1f)]
	public float speed;
	[Range(0f, 1f)]
	public float acceleration;
	[Range(0f, 1f)]
	public float braking;
	[Range(0f, 1f)]
	public float grip;
	[Range(0f, 1f)]
	public float handling;
	[Range(0f, 1f)]
	public float weight;

    // private:

    private ILocomotion m_locomotion;

    void OnEnable() 
    {	
		// The locomotion component is looked up only in play mode, so in edit mode m_locomotion
		// stays null and only the displayed curves are rebuilt.
		if(Application.isPlaying)
		{
            m_locomotion = GetComponent<ILocomotion>();
		}
		RefreshCurve ();
	}

    public void RefreshCurve()
    {
		// The argument order passes handling before grip, which differs from the order of the
		// fields above.
		var p = new LocomotionParameter (speed, acceleration, braking, handling, grip, weight);
		var c = new Locomotion3DCurves(p); 
		curveSteer = c.InputScaleSteer;
		curveAcceleration = c.InputScaleAcceleration;
		curveBraking = c.InputScaleBrake;
		curveSlideDrag = c.SlideDragBasedOnSpeed;
        
		if(m_locomotion != null)
		{
            var parameter = new LocomotionParameter(speed, acceleration, braking, handling, grip, weight);
            m_locomotion.Initialize(parameter);
        }
    }
}
