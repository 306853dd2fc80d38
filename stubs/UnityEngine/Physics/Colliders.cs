// Stand-in for UnityEngine's Collider, BoxCollider and SphereCollider (Unity can't be had here): shapes that give a
// world axis-aligned box, which the stand-in's Physics uses for overlaps and raycasts.
using System;

namespace UnityEngine
{
	public abstract class Collider : Component
	{
		internal bool m_isTrigger;
		internal bool m_enabled = true;

		public bool isTrigger
		{
			internal get { return m_isTrigger; }
			set { m_isTrigger = value; }
		}

		internal bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		// the Rigidbody on this object or the nearest parent
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.m_parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get { return WorldBounds(); }
		}

		internal abstract Bounds WorldBounds();

		// enabled, on an active object in the world, not destroyed
		internal bool live
		{
			get { return !m_destroyed && m_enabled && gameObject.inWorld && gameObject.activeInHierarchy; }
		}
	}

	public sealed class BoxCollider : Collider
	{
		internal Vector3 m_center;
		internal Vector3 m_size = Vector3.one;

		public Vector3 center
		{
			get { return m_center; }
			internal set { m_center = value; }
		}

		public Vector3 size
		{
			get { return m_size; }
			internal set { m_size = value; }
		}

		internal override Bounds WorldBounds()
		{
			Matrix4x4 toWorld = transform.localToWorldMatrix;
			Vector3 half = m_size * 0.5f;
			var box = new Bounds(toWorld.MultiplyPoint3x4(m_center - half), Vector3.zero);
			for (int i = 1; i < 8; i++)
			{
				var corner = new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z);
				box.Encapsulate(toWorld.MultiplyPoint3x4(m_center + corner));
			}
			return box;
		}
	}

	sealed class SphereCollider : Collider
	{
		internal Vector3 m_center;
		internal float m_radius = 0.5f;

		internal Vector3 center
		{
			get { return m_center; }
			set { m_center = value; }
		}

		internal float radius
		{
			get { return m_radius; }
			set { m_radius = value; }
		}

		internal override Bounds WorldBounds()
		{
			Vector3 scale = transform.lossyScale;
			float r = m_radius * MathF.Max(MathF.Abs(scale.x), MathF.Max(MathF.Abs(scale.y), MathF.Abs(scale.z)));
			return new Bounds(transform.TransformPoint(m_center), Vector3.one * (2f * r));
		}
	}
}
