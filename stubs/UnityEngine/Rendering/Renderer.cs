// Stand-in for Unity's Renderer, SkinnedMeshRenderer and MeshFilter (Unity can't be had here): keep what is set; nothing is drawn.
namespace UnityEngine
{
	/// <summary>
	/// bounds maps the eight corners of the local box (the MeshFilter mesh's, or a skinned
	/// renderer's localBounds) through the transform's matrix, or through a set root bone's, into a
	/// world box; with no mesh this is a zero-size box at the transform's position.
	/// </summary>
	public class Renderer : Component
	{
		private bool m_enabled = true;
		private Material m_sharedMaterial;

		public bool enabled { get { return m_enabled; } set { m_enabled = value; } }
		public Material sharedMaterial { get { return m_sharedMaterial; } internal set { m_sharedMaterial = value; } }
		public Bounds bounds { get { Transform space; Bounds local = GetLocalBounds(out space); return ToWorld(local, space); } }

		// Like Unity, the first read gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (m_sharedMaterial != null && m_sharedMaterial.m_owner != this)
					m_sharedMaterial = m_sharedMaterial.CopyFor(this);
				return m_sharedMaterial;
			}
			set { m_sharedMaterial = value; }
		}

		internal virtual Bounds GetLocalBounds(out Transform space)
		{
			space = transform;
			MeshFilter filter = GetComponent<MeshFilter>();
			return filter != null && filter.sharedMesh != null ? filter.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
		}

		private static Bounds ToWorld(Bounds local, Transform space)
		{
			Matrix4x4 m = space.localToWorldMatrix;
			Vector3 c = local.center;
			Vector3 e = local.size * 0.5f;
			Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3(c.x + ((i & 1) == 0 ? -e.x : e.x), c.y + ((i & 2) == 0 ? -e.y : e.y), c.z + ((i & 4) == 0 ? -e.z : e.z));
				world.Encapsulate(m.MultiplyPoint3x4(corner));
			}
			return world;
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		private Transform[] m_bones = new Transform[0];
		private Transform m_rootBone;
		private Mesh m_sharedMesh;
		private Bounds m_localBounds;

		public Transform[] bones { get { return m_bones; } set { m_bones = value ?? new Transform[0]; } }
		public Transform rootBone { get { return m_rootBone; } set { m_rootBone = value; } }
		public Mesh sharedMesh { get { return m_sharedMesh; } set { m_sharedMesh = value; if (value != null) m_localBounds = value.bounds; } }
		public Bounds localBounds { get { return m_localBounds; } set { m_localBounds = value; } }

		internal override Bounds GetLocalBounds(out Transform space)
		{
			space = m_rootBone != null ? m_rootBone : transform;
			return m_localBounds;
		}
	}

	public class MeshFilter : Component
	{
		private Mesh m_sharedMesh;

		public Mesh sharedMesh { get { return m_sharedMesh; } internal set { m_sharedMesh = value; } }
	}
}
