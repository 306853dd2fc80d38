// Stand-in for UnityEngine's Collision and ContactPoint (Unity can't be had here): one side's view of two solid
// colliders that touch, as the stand-in's Physics sends it with OnCollisionEnter/Stay/Exit.
namespace UnityEngine
{
	public class Collision
	{
		// the other body's velocity minus this one's; the impulse that would stop them relative to each other (the reduced
		// mass times that velocity, a side without a moving body counting as immovable); one contact at the centre of the
		// overlap box, its normal along the axis of least penetration, pointing towards this side
		internal Collision(Collider self, Collider other, bool touching)
		{
			Rigidbody body = self.attachedRigidbody, otherBody = other.attachedRigidbody;
			collider = other;
			rigidbody = otherBody;
			relativeVelocity = VelocityOf(otherBody) - VelocityOf(body);
			float mass = MassOf(body), otherMass = MassOf(otherBody);
			float reduced = mass == 0f ? otherMass : otherMass == 0f ? mass : mass * otherMass / (mass + otherMass);
			impulse = touching ? relativeVelocity * reduced : Vector3.zero;
			contacts = touching ? new[] { Contact(self.bounds, other.bounds) } : new ContactPoint[0];
		}

		public Vector3 relativeVelocity { get; }
		public Vector3 impulse { get; }
		public ContactPoint[] contacts { get; }
		public Rigidbody rigidbody { get; }
		internal Collider collider { get; }

		internal GameObject gameObject
		{
			get { return collider.gameObject; }
		}

		static Vector3 VelocityOf(Rigidbody body)
		{
			return body == null ? Vector3.zero : body.m_velocity;
		}

		// 0 = immovable
		static float MassOf(Rigidbody body)
		{
			return body == null || body.m_isKinematic ? 0f : body.m_mass;
		}

		static ContactPoint Contact(Bounds self, Bounds other)
		{
			Vector3 lo = Vector3.Max(self.min, other.min), hi = Vector3.Min(self.max, other.max);
			Vector3 depth = hi - lo, away = self.center - other.center;
			Vector3 normal;
			if (depth.x <= depth.y && depth.x <= depth.z)
			{
				normal = new Vector3(away.x < 0f ? -1f : 1f, 0f, 0f);
			}
			else if (depth.y <= depth.z)
			{
				normal = new Vector3(0f, away.y < 0f ? -1f : 1f, 0f);
			}
			else
			{
				normal = new Vector3(0f, 0f, away.z < 0f ? -1f : 1f);
			}
			return new ContactPoint { point = (lo + hi) * 0.5f, normal = normal };
		}
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}
}
