using UnityEngine;

/// <summary>
/// This class provides a simple test to check if a vehicle colides with an obstacle and triggers an impact.
/// </summary>
public class TestImpact : MonoBehaviour
{
    [SerializeField]
    private float m_speed = 2.0f;

	// Use this for initialization
	void Start () {
        // Sets only the starting velocity. This object needs a Rigidbody, otherwise this line
        // throws.
        Rigidbody physXBody = GetComponent<Rigidbody>();
        physXBody.velocity = Vector3.forward * m_speed;
	}
	
}
