/*
 * Each frame, smooths the horizontal and vertical input axes and feeds them to the Animator as the
 * Steering and Acceleration floats.
 */
using UnityEngine;

public class Joystick2Anim : MonoBehaviour 
{
 	// private:
	private Animator m_animator;
	private float m_filteredSteer;
	private float m_filteredAcceleration;

	void Start ()
	{
		m_animator = GetComponent<Animator> ();
	}

	void Update () 
	{
		// Mathf.Lerp clamps its factor to 1, and 100 * deltaTime reaches 1 at 100 fps or below, so
		// the value only lags the input at higher frame rates.
		m_filteredSteer = Mathf.Lerp (m_filteredSteer, Input.GetAxis ("Horizontal"), 100.0f * Time.deltaTime);
		m_filteredAcceleration = Mathf.Lerp (m_filteredAcceleration, Input.GetAxis ("Vertical"), 100.0f * Time.deltaTime);

		SetAnimParams(m_filteredSteer, m_filteredAcceleration);

	}

    void SetAnimParams(float steering, float acceleration)
    {
        m_animator.SetFloat("Steering", steering);
        m_animator.SetFloat("Acceleration", acceleration);
    }
}
