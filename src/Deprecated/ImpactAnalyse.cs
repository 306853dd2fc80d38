/*
 * Draws each collision's impulse as a red debug line starting at its first contact point.
 */
using UnityEngine;

public class ImpactAnalyse : MonoBehaviour
{
	void OnCollisionEnter(Collision c)
	{
		Debug.DrawLine(c.contacts[0].point, c.contacts[0].point + c.impulse, Color.red);

	}
}
