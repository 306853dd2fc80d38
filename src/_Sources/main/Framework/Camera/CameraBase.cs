/*
 * Base for camera rigs. Initialize finds the Camera on this object or else in its children,
 * exposes it as camera, then runs the subclass's OnInitialize. SetPostFX switches each listed
 * post-effect behaviour on or off.
 */
using UnityEngine;

public abstract class CameraBase : MonoBehaviour 
{
#pragma warning disable 649

	[SerializeField] private MonoBehaviour[] m_postFX;

#pragma warning restore 649

	/// <summary> Convenience getter for main camera reference. </summary>
	public Camera camera { get; protected set; }

	// LIFECYCLE ==========================================================================
	public void Initialize()
	{
		camera = GetComponent<Camera>();
		// camera stays null until Initialize has run.
		if (camera == null) {camera = GetComponentInChildren<Camera>();}
		OnInitialize();
	}

	protected abstract void OnInitialize();

	// PUBLIC METHODS ==========================================================================
	public void SetPostFX(bool enable)
	{
		for (int i = 0; i < m_postFX.Length; i++)
		{
			m_postFX[i].enabled = enable;
		}                       
	}
}
