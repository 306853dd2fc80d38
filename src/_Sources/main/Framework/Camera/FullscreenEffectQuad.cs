/*
 * Scales this quad, a child of a camera, to cover the camera's view at the quad's local z
 * distance, and scales it again whenever the device orientation changes.
 */
using UnityEngine;

public class FullscreenEffectQuad : MonoBehaviour 
{
	private Camera m_camera;
	private Transform m_camTransform;
	private Renderer m_renderer;

	public void SetActive(bool active)
	{
		if (m_renderer == null) m_renderer = GetComponent<Renderer>();
		m_renderer.enabled = active;
	}

	void Start ()
	{
		m_camera = transform.parent.GetComponent<Camera>();
		m_camTransform = m_camera.transform;

		EventManager.AddListener(EventCollection.ChangeDeviceOrientation, UpdateQuad);

		UpdateQuad();
	}

	void UpdateQuad ()
	{
		float verticalHalfFOV = m_camera.fieldOfView * 0.5f * Mathf.Deg2Rad;
		// tan(half FOV) × z is half the visible height, so scaling by 2.1 instead of 2 leaves a
		// small margin. In landscape the width uses the long-to-short screen ratio, e.g. 1920×1080
		// gives 1.78 × height.
		float height = (Mathf.Tan(verticalHalfFOV) * transform.localPosition.z);
		float width = height;

		float bigSide;
		float smallSide;
		if(Screen.width > Screen.height)
		{
			bigSide = Screen.width;
			smallSide = Screen.height;
		}
		else
		{
			bigSide = Screen.height;
			smallSide = Screen.width;
		}

		if (DeviceOrientationInfo.isLandscape)
		{
			width *= bigSide/smallSide;
		}
		else
		{
			width *= smallSide/bigSide;
		}

		transform.localScale = new Vector3 (width * 2.1f, height * 2.1f, 1f);
	}
}
