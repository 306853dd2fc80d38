/*
 * Computes a planar impact strength and torque from an impact point and a velocity, relative to
 * this transform's position, and writes the results into public fields for inspection.
 */
using UnityEngine;

public class ImpactForceTest : MonoBehaviour
{
	public Vector2D m_impactPosition;
	public Vector2D m_velocity;

	public float m_impact;
	public float m_torque;
	
	public Vector2D m_impulse;
	public Vector2D m_torqueVector;

	public void UpdateImpact()
	{
		Vector2D impactPos = m_impactPosition - (Vector2D)transform.position;
		Vector2D forwardsImpactPos = (Vector2D)Vector3.Normalize(impactPos);

		float velocity = m_velocity.magnitude;
		Vector2D velocityNormalized = m_velocity * (1/velocity);

		float dot = Vector2D.Dot(forwardsImpactPos, velocityNormalized);
		// Shifts the alignment so a slightly glancing hit still counts: (dot + 0.1) * 0.909 maps
		// dot 1 to about 1.0, dot 0 to about 0.09, and anything below -0.1 to 0.
		float impact = Mathf.Max (0,(dot + 0.1f) * 0.909f);
		m_impact = impact * velocity;
		Vector2D right = forwardsImpactPos;
		// Rotates the impact direction a quarter turn in the x-z plane, (x, z) to (z, -x), giving
		// the sideways axis used for the torque.
		float temp = right.x;
		right.x = right.z;
		right.z = -temp;
		m_torque = Vector3.Dot(velocityNormalized, right) * impactPos.magnitude * velocity;
	}

	public void UpdateImpulse()
	{
		Vector2D velocityVector = m_impactPosition - m_velocity;
		Vector2D impactVector = m_impactPosition - (Vector2D)transform.position;
		float impulse = Vector2D.Dot(velocityVector, impactVector.normalized);
		m_impulse = impulse * impactVector.normalized;
		m_torqueVector = velocityVector - m_impulse;
		
		Vector2D right = velocityVector;
		float temp = right.x;
		right.x = right.z;
		right.z = -temp;
		float dot = Vector2D.Dot(right, impactVector);
		// The torque size is the part of velocityVector not along the impact direction, signed by
		// which side of velocityVector the impact vector lies on.
		m_torque = m_torqueVector.magnitude * Mathf.Sign(dot);
	}
}
