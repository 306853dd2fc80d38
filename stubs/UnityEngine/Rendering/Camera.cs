// Stand-in for Unity's Camera (Unity can't be had here): perspective projection math from its transform; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private static readonly List<Camera> s_enabled = new List<Camera>();
		private float m_aspect;

		public float fieldOfView { get; internal set; } = 60f;
		// Width over height of the screen unless set.
		internal float aspect { get { return m_aspect > 0f ? m_aspect : (float)Screen.width / Screen.height; } set { m_aspect = value; } }

		// The first enabled camera on an active GameObject tagged "MainCamera" (a "tag" in the object's data).
		public static Camera main
		{
			get
			{
				for (int i = 0; i < s_enabled.Count; i++)
				{
					if (s_enabled[i] != null && s_enabled[i].gameObject.m_tag == "MainCamera")
						return s_enabled[i];
				}
				return null;
			}
		}

		// Viewport: (0,0) bottom-left, (1,1) top-right; z is the distance along the camera's forward.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Mul(Quaternion.Inverse(transform.rotation), position - transform.position);
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(0.5f + 0.5f * local.x / (local.z * tan * aspect), 0.5f + 0.5f * local.y / (local.z * tan), local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
		}

		internal Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 local = new Vector3((position.x - 0.5f) * 2f * position.z * tan * aspect, (position.y - 0.5f) * 2f * position.z * tan, position.z);
			return transform.position + Quaternion.Mul(transform.rotation, local);
		}

		private void OnEnable()
		{
			if (!s_enabled.Contains(this))
				s_enabled.Add(this);
		}

		private void OnDisable()
		{
			s_enabled.Remove(this);
		}
	}
}
