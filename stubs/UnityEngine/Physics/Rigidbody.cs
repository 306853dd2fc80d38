// Stand-in for UnityEngine.Rigidbody (Unity can't be had here): a body that Physics.Step moves by its velocity each
// fixed step, with gravity when useGravity; nothing else is simulated.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		internal Vector3 m_velocity;
		internal Vector3 m_angularVelocity;
		internal bool m_isKinematic;
		internal bool m_useGravity = true;
		internal float m_mass = 1f;

		public Vector3 velocity
		{
			get { return m_velocity; }
			set { m_velocity = value; }
		}

		// kept only: the stand-in does not rotate bodies
		public Vector3 angularVelocity
		{
			internal get { return m_angularVelocity; }
			set { m_angularVelocity = value; }
		}

		internal bool isKinematic
		{
			get { return m_isKinematic; }
			set { m_isKinematic = value; }
		}

		internal bool useGravity
		{
			get { return m_useGravity; }
			set { m_useGravity = value; }
		}

		internal float mass
		{
			get { return m_mass; }
			set { m_mass = value; }
		}

		public Vector3 position
		{
			get { return transform.position; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}
	}
}
