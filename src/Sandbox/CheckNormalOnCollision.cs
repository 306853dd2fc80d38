/*
 * On each collision, draws the first contact's normal as a green line for four seconds and logs
 * that normal.
 */
using UnityEngine;

public class CheckNormalOnCollision : MonoBehaviour
{
	void OnCollisionEnter(Collision c)
	{
		Debug.DrawLine(c.contacts[0].point, c.contacts[0].point + c.contacts[0].normal, Color.green, 4f);
		Debug.Log(c.contacts[0].normal);
	}
}
