// Stand-in for UnityEngine's Transform and RectTransform (Unity can't be had here): the hierarchy, local and world
// position/rotation/scale, and the UI rectangle of a RectTransform inside its parent (the root canvas is the screen).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Vector3 m_localPosition;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		#region Local and world values

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_localRotation; }
			set { m_localRotation = value; }
		}

		public Vector3 localScale
		{
			get { return m_localScale; }
			set { m_localScale = value; }
		}

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.localToWorldMatrix.MultiplyPoint3x4(m_localPosition); }
			set { m_localPosition = m_parent == null ? value : m_parent.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : Quaternion.Mul(m_parent.rotation, m_localRotation); }
			set { m_localRotation = m_parent == null ? value : Quaternion.Mul(Quaternion.Inverse(m_parent.rotation), value); }
		}

		/// <summary>
		/// Multiplies the scales axis by axis and ignores every rotation on the way up. It matches
		/// Unity's lossyScale only where no rotated ancestor has a non-uniform scale.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}

		/// <summary>
		/// Read-only here; Unity's Transform also lets eulerAngles be set.
		/// </summary>
		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
		}

		/// <summary>
		/// Read-only here, unlike Unity, where localEulerAngles can also be set.
		/// </summary>
		public Vector3 localEulerAngles
		{
			get { return m_localRotation.eulerAngles; }
		}

		public Vector3 forward
		{
			get { return Quaternion.Mul(rotation, new Vector3(0, 0, 1)); }
		}

		public Vector3 right
		{
			get { return Quaternion.Mul(rotation, new Vector3(1, 0, 0)); }
		}

		internal Vector3 up
		{
			get { return Quaternion.Mul(rotation, new Vector3(0, 1, 0)); }
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
				return m_parent == null ? local : Matrix4x4.Mul(m_parent.localToWorldMatrix, local);
			}
		}

		internal Matrix4x4 worldToLocalMatrix
		{
			get { return localToWorldMatrix.inverse; }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return localToWorldMatrix.MultiplyPoint3x4(point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return worldToLocalMatrix.MultiplyPoint3x4(point);
		}

		internal Vector3 TransformDirection(Vector3 direction)
		{
			return Quaternion.Mul(rotation, direction);
		}

		public Vector3 InverseTransformDirection(Vector3 direction)
		{
			return Quaternion.Mul(Quaternion.Inverse(rotation), direction);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			var move = new Vector3(x, y, z);
			position = position + (relativeTo == Space.Self ? TransformDirection(move) : move);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0f)
			{
				rotation = Quaternion.LookRotation(direction, new Vector3(0, 1, 0));
			}
		}

		internal virtual void CopyLocal(Transform source)
		{
			m_localPosition = source.m_localPosition;
			m_localRotation = source.m_localRotation;
			m_localScale = source.m_localScale;
		}

		#endregion

		#region Hierarchy

		public Transform parent
		{
			get { return m_parent; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return m_children.Count; }
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public Transform Find(string path)
		{
			Transform current = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.m_children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			if (m_parent != null)
			{
				m_parent.m_children.Remove(this);
				m_parent = null;
			}
			if (newParent != null)
			{
				AttachTo(newParent);
				if (newParent.gameObject.m_scene >= 0)
				{
					World.AddTree(gameObject, newParent.gameObject.m_scene);
				}
			}
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 parentScale = m_parent == null ? Vector3.one : m_parent.lossyScale;
				m_localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
			}
			World.Refresh(gameObject);
		}

		internal void AttachTo(Transform newParent)
		{
			m_parent = newParent;
			newParent.m_children.Add(this);
		}

		public void SetAsLastSibling()
		{
			// A root transform is left where it is in this stub, while Unity moves a root object
			// to the end of its scene's root list.
			if (m_parent != null)
			{
				SetSiblingIndex(m_parent.m_children.Count - 1);
			}
		}

		public int GetSiblingIndex()
		{
			// Gives 0 for every root transform, whereas Unity gives a root object's index among
			// the root objects of its scene.
			return m_parent == null ? 0 : m_parent.m_children.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			if (m_parent != null)
			{
				List<Transform> siblings = m_parent.m_children;
				siblings.Remove(this);
				siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
			}
		}

		#endregion
	}

	public sealed class RectTransform : Transform
	{
		public enum Axis
		{
			Horizontal,
			Vertical
		}

		internal Vector2 m_anchorMin = new Vector2(0.5f, 0.5f);
		internal Vector2 m_anchorMax = new Vector2(0.5f, 0.5f);
		internal Vector2 m_anchoredPosition;
		internal Vector2 m_sizeDelta = new Vector2(100f, 100f);
		internal Vector2 m_pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin
		{
			get { return m_anchorMin; }
			set { m_anchorMin = value; }
		}

		public Vector2 anchorMax
		{
			get { return m_anchorMax; }
			set { m_anchorMax = value; }
		}

		public Vector2 anchoredPosition
		{
			get { return m_anchoredPosition; }
			set { m_anchoredPosition = value; }
		}

		public Vector2 sizeDelta
		{
			get { return m_sizeDelta; }
			set { m_sizeDelta = value; }
		}

		internal Vector2 pivot
		{
			get { return m_pivot; }
			set { m_pivot = value; }
		}

		// the parent's size: another RectTransform's rect, or the screen for a root canvas
		Vector2 ParentSize
		{
			get
			{
				var parentRect = m_parent as RectTransform;
				if (parentRect == null)
				{
					return new Vector2(Screen.width, Screen.height);
				}
				Rect r = parentRect.rect;
				return new Vector2(r.width, r.height);
			}
		}

		public Rect rect
		{
			get
			{
				Vector2 parentSize = ParentSize;
				float width = parentSize.x * (m_anchorMax.x - m_anchorMin.x) + m_sizeDelta.x;
				float height = parentSize.y * (m_anchorMax.y - m_anchorMin.y) + m_sizeDelta.y;
				return new Rect(-m_pivot.x * width, -m_pivot.y * height, width, height);
			}
		}

		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			Vector2 parentSize = ParentSize;
			if (axis == Axis.Horizontal)
			{
				m_sizeDelta.x = size - parentSize.x * (m_anchorMax.x - m_anchorMin.x);
			}
			else
			{
				m_sizeDelta.y = size - parentSize.y * (m_anchorMax.y - m_anchorMin.y);
			}
		}

		internal override void CopyLocal(Transform source)
		{
			base.CopyLocal(source);
			var rect = source as RectTransform;
			if (rect != null)
			{
				m_anchorMin = rect.m_anchorMin;
				m_anchorMax = rect.m_anchorMax;
				m_anchoredPosition = rect.m_anchoredPosition;
				m_sizeDelta = rect.m_sizeDelta;
				m_pivot = rect.m_pivot;
			}
		}
	}
}
