/*
 * Plays ragdoll sounds: one when the object is enabled, then more on collisions of any child
 * rigidbody. Start hooks those collisions through a CollisionDetector on each rigidbody.
 */
using UnityEngine;
using Audio;

public class RagdollSounds : MonoBehaviour 
{
#pragma warning disable 649

	[SerializeField] 
	private AudioClipGroup m_ragdollSounds;

	[SerializeField] 
	private float m_minTimeBetweenSounds = 1f;

	[SerializeField] 
	private float m_minVelocity = 1f;

	private float m_newSoundTimeOut;

	[SerializeField] 
	private float m_volume = 1f;
#pragma warning restore 649

	void OnEnable()
	{
		m_newSoundTimeOut = 0f;
		SoundFXPlayer.PlayOnce(m_ragdollSounds, m_volume);
	}

	void Start()
	{
		Rigidbody[] rigidbodies = GetComponentsInChildren<Rigidbody>();

		CollisionDetector detector;
		for (int i = 0; i < rigidbodies.Length; i++)
		{
			detector = rigidbodies[i].gameObject.GetComponent<CollisionDetector>(true);
			detector.CollisionEnter += OnCollision;
		}
	}

	void OnCollision(Collision c)
	{
		// The timeout is reset even when a hit is too soft to play. This allows at most one
		// collision sound per m_minTimeBetweenSounds.
		if (m_newSoundTimeOut < Time.time)
		{
			m_newSoundTimeOut = Time.time + m_minTimeBetweenSounds;

			float force = c.relativeVelocity.magnitude - m_minVelocity;		// velocity how it is used for the damage calc
			if(force > 0f )
			{
				// A relative speed of 1.5 with a minimum of 1 gives force 0.5 and half volume. A
				// speed of 2 or more plays at full volume.
				SoundFXPlayer.PlayOnce(m_ragdollSounds, m_volume * Mathf.Clamp01(force)); 
			}
		}
	}
}
