using UnityEngine;

/// <summary>
/// Marker placed inside a route preview prefab. route_index sets the display order and which
/// section a click selects.
/// </summary>
public class PreviewSectionPoint : MonoBehaviour
{
	public int route_index;

	#region methods
	
	/// <summary>
	/// logic in editor or dev mode
	/// </summary>
	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.position, 0.1f);
	}

	#endregion
}
