using UnityEngine;

/// <summary>
/// Depth of field post effect of the menu camera; keeps the distance it focuses on.
/// </summary>
public class DepthOfField : MonoBehaviour, IDepthOfField
{
	[SerializeField]
	private float m_focalDistance = 10f;

	public void SetFocalDistance(float distance)
	{
		m_focalDistance = distance;
	}
}
