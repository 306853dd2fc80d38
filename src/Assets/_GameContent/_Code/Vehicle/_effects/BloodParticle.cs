/*
 * Emits blood particles at the contact point of ongoing collisions on any child rigidbody. The
 * number of particles grows with how far the impact speed exceeds a threshold.
 */
using UnityEngine;

public class BloodParticle : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem m_particleSystem;

    [SerializeField]
    private float m_amount = 2f;
    [SerializeField]
    private float m_mindVelocity = 2f;

    void Start()
    {
        var rigidbodies = GetComponentsInChildren<Rigidbody>();

        for (int i = 0; i < rigidbodies.Length; i++)
        {
            // Each child rigidbody's object reports its collisions through a CollisionDetector,
            // whose CollisionStay is routed to this component.
            var detector = rigidbodies[i].gameObject.GetComponent<CollisionDetector>(true);
            detector.CollisionStay += OnCollisionStay;
        }


        // Zero continuous emission, so particles appear only through the Emit calls below.
        m_particleSystem.emissionRate = 0;

    }


    void OnCollisionStay(Collision c)
    {
        if (c.contacts.Length > 0)
        {
            // Speed above the threshold. For example, 5 m/s against the 2 m/s default gives 3, and
            // 3 × 2 rounds to 6 particles.
            float weightedVelocity = c.relativeVelocity.magnitude - m_mindVelocity;

            if (weightedVelocity > 0)
            {
                m_particleSystem.transform.position = c.contacts[0].point;
                m_particleSystem.Emit(Mathf.RoundToInt(weightedVelocity * m_amount));
            }
        }
    }
}
