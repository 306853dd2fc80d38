// Stand-in for Unity's Mesh and BoneWeight (Unity can't be had here): keeps the vertex data it is given; bounds and normals are computed; nothing is uploaded or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		private Vector3[] m_vertices;
		private int[] m_triangles;
		private Vector3[] m_normals;
		private Color[] m_colors;
		private Vector2[][] m_uvs = new Vector2[8][];
		private BoneWeight[] m_boneWeights;
		private Matrix4x4[] m_bindposes;

		public Vector3[] vertices { get { return Copy(m_vertices); } set { m_vertices = Copy(value); } }
		public int[] triangles { get { return Copy(m_triangles); } set { m_triangles = Copy(value); RecalculateBounds(); } }
		public Vector3[] normals { get { return Copy(m_normals); } set { m_normals = Copy(value); } }
		public Color[] colors { get { return Copy(m_colors); } set { m_colors = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_uvs[0]); } set { m_uvs[0] = Copy(value); } }
		public Vector2[] uv2 { get { return Copy(m_uvs[1]); } set { m_uvs[1] = Copy(value); } }
		public BoneWeight[] boneWeights { get { return Copy(m_boneWeights); } set { m_boneWeights = Copy(value); } }
		public Matrix4x4[] bindposes { get { return Copy(m_bindposes); } set { m_bindposes = Copy(value); } }
		public int vertexCount { get { return m_vertices == null ? 0 : m_vertices.Length; } }
		public Bounds bounds { get; internal set; }
		public bool isReadable { get; internal set; } = true;

		public Color32[] colors32
		{
			get
			{
				Color32[] result = new Color32[m_colors == null ? 0 : m_colors.Length];
				for (int i = 0; i < result.Length; i++)
				{
					Color c = m_colors[i];
					result[i] = new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
				}
				return result;
			}
		}

		public void SetVertices(List<Vector3> inVertices)
		{
			m_vertices = inVertices.ToArray();
		}

		/// <summary>
		/// Unity meshes can hold several submeshes, set through subMeshCount; this stub has only
		/// submesh 0 and throws for any other index.
		/// </summary>
		public void SetTriangles(List<int> inTriangles, int submesh)
		{
			if (submesh != 0)
				throw new ArgumentOutOfRangeException(nameof(submesh), "this mesh has one submesh");
			m_triangles = inTriangles.ToArray();
			RecalculateBounds();
		}

		public void SetColors(List<Color32> inColors)
		{
			m_colors = new Color[inColors.Count];
			for (int i = 0; i < m_colors.Length; i++)
				m_colors[i] = new Color(inColors[i].r / 255f, inColors[i].g / 255f, inColors[i].b / 255f, inColors[i].a / 255f);
		}

		public void SetNormals(List<Vector3> inNormals)
		{
			m_normals = inNormals.ToArray();
		}

		public void SetUVs(int channel, List<Vector2> uvs)
		{
			m_uvs[channel] = uvs.ToArray();
		}

		public void RecalculateBounds()
		{
			if (vertexCount == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(m_vertices[0], Vector3.zero);
			for (int i = 1; i < m_vertices.Length; i++)
				b.Encapsulate(m_vertices[i]);
			bounds = b;
		}

		public void RecalculateNormals()
		{
			Vector3[] result = new Vector3[vertexCount];
			int[] t = m_triangles ?? new int[0];
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				Vector3 a = m_vertices[t[i]];
				Vector3 face = Vector3.Cross(m_vertices[t[i + 1]] - a, m_vertices[t[i + 2]] - a);
				result[t[i]] += face;
				result[t[i + 1]] += face;
				result[t[i + 2]] += face;
			}
			for (int i = 0; i < result.Length; i++)
				result[i] = result[i].normalized;
			m_normals = result;
		}

		// Reordering for the GPU has no effect without one: the data stay as they are.
		public void Optimize()
		{
		}

		/// <summary>
		/// Unlike Unity, which sends the data to the GPU and, when marked no longer readable, frees
		/// the CPU copy so scripts can't read the arrays, this stub only clears isReadable and
		/// every array stays readable.
		/// </summary>
		public void UploadMeshData(bool markNoLongerReadable)
		{
			if (markNoLongerReadable)
				isReadable = false;
		}

		private static T[] Copy<T>(T[] source)
		{
			return source == null ? new T[0] : (T[])source.Clone();
		}

		private static byte ToByte(float value)
		{
			return (byte)Mathf.RoundToInt(Mathf.Clamp01(value) * 255f);
		}
	}

	[Serializable]
	public struct BoneWeight
	{
		public int boneIndex0;
		public int boneIndex1;
		public int boneIndex2;
		public int boneIndex3;
		public float weight0;
		public float weight1;
		public float weight2;
		public float weight3;
	}
}
