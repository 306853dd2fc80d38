/*
 * Each LateUpdate, keeps the camera at a set heading, pitch and distance from a target and looks
 * at it. It then slides the view up so the target sits lower on screen, and finally applies
 * CamShake. The distance grows by half in portrait and is updated through the orientation event.
 * Nothing moves until a non-null target has been given through SetTarget or Initialize.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour 
{

#region VARIABLES ==========================================================================

#pragma warning disable 649

	[SerializeField] private Transform m_target;

	[SerializeField] private float m_distance = 20f;

	[Range(0, 360)] [SerializeField] private float m_heading = 20f;
	[Range(0, 90)]  [SerializeField] private float m_pitch = 60f;

	// vertical shift of the follow point towards the top of the screen
	[Range(-1, 1)]  [SerializeField] private float m_verticalShift = 0.33f;


	[SerializeField] private float m_softness = 1f;

#pragma warning restore 649

	// INTERNAL
	private bool m_initialized;
	
	private float m_orientationDistance;
	
	private Transform m_transform;
	private Camera m_camera;
	private CamShake m_camShake;
	
	private Vector3 m_softOffset;

#endregion


// INITIALIZE AND RETARGETING =================================================================

	public void SetTarget (Transform value)
	{
		m_target = value;
		Initialize();
	}

	public void SetRotation (float headingRotation)
	{
		m_heading = headingRotation;
	}

	public void Initialize ()
	{
		m_transform = this.transform;

		if (m_target == null)
		{
			m_initialized = false;
			return;
		}

		// Once initialized, a new non-null target only replaces the target. Components and the
		// listener are not fetched again.
		if (m_initialized) return;

		// GET COMPONENTS
		m_camera = GetComponent<Camera>();
		m_camShake = GetComponent<CamShake>();

		// SUBSCRIBE TO EVENTS
		EventManager.AddListener(EventCollection.ChangeDeviceOrientation, OnOrientationChange);

		OnOrientationChange();
		m_initialized = true;
	}

// PRIVATE METHODS =============================================================================

	private void OnOrientationChange()
	{
		// For example, a distance of 20 stays 20 in landscape and becomes 30 in portrait.
		m_orientationDistance = DeviceOrientationInfo.isLandscape ? m_distance : m_distance * 1.5f;
	}

// UPDATE =====================================================================================

	void LateUpdate () 
	{
		if (!m_initialized) return;

		// FOLLOW ----------------------------------------------------------
		float headingRad = m_heading * Mathf.Deg2Rad;
		float pitchRad = m_pitch * Mathf.Deg2Rad;
		float cosPitch = Mathf.Cos(pitchRad);

		// Point on a sphere around the target: heading 0, pitch 60 and distance 20 give (0, 17.3,
		// 10), which is above the target and along +z.
		Vector3 offset = new Vector3(
			Mathf.Sin(headingRad) * cosPitch * m_orientationDistance,
			Mathf.Sin(pitchRad) * m_orientationDistance,
			Mathf.Cos(headingRad) * cosPitch * m_orientationDistance
		);

		m_transform.position = m_target.position + offset;

		// CAMERA LOOK AT -------------------------------------------------
		m_transform.LookAt(m_target.position);

		// TRANSLATE THE FOLLOW POINT VERTICALLY -----------
		float yTranslate = Mathf.Tan(m_camera.fieldOfView * Mathf.Deg2Rad) * m_orientationDistance * m_verticalShift;
		m_transform.Translate(0f, yTranslate, 0f, Space.Self);

		// CAMERA SHAKE -----------------------------------------------
		if (m_camShake != null) m_camShake.UpdateShake();
	}
}
