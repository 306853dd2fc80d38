/*
 * Draws each vertex normal of this object's mesh as a green line while the object is selected, in
 * edit mode too. The mesh data is cached and read again only on enable or when m_updateMesh is
 * switched on.
 */
using UnityEngine;

[ExecuteInEditMode]
public class NormalVisualizer : MonoBehaviour
{
	[SerializeField]
	private bool m_updateMesh = true;

	Transform	m_transform;

	Vector3[]	m_vertices; 
	Vector3[]	m_normals; 

	int			m_count;


	void OnEnable()
	{
		UpdateMesh();
	}
	void OnDisable()
	{
		m_vertices = null;
		m_normals = null;
	}
	private void UpdateMesh()
	{
		MeshFilter meshFilter = GetComponent<MeshFilter>();

		Mesh mesh = meshFilter.sharedMesh;

		m_vertices = mesh.vertices;
		m_normals = mesh.normals;
		m_count = mesh.vertexCount;

		// Resets the flag, so ticking it in the Inspector re-reads the mesh once.
		m_updateMesh =false;
		m_transform = transform;
    }

	void OnDrawGizmosSelected()
	{
		if (m_updateMesh)
		{
			UpdateMesh();
		}

		Gizmos.color = new Color(0.1f, 0.8f, 0.1f);

		for (int i=0 ; i<m_count ; i++)
		{
			Vector3 start	= m_transform.TransformPoint(m_vertices[i]);
			// The normal is added in local space before the transform, so object scale stretches
			// the drawn lines.
			Vector3 end		= m_transform.TransformPoint(m_vertices[i] + m_normals[i]);

			Gizmos.DrawLine(start, end);
		}
	}
}
