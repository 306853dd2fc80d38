/*
 * Drives the menu camera rig as two transforms. The object itself is a group that only moves
 * vertically from where it was placed. Its first child is the real camera, which scrolls along x,
 * zooms along z and pitches about x. Public calls start TweenController tweens, and each tween's
 * per-frame callback writes one cached field and then rebuilds the whole position, rotation or
 * focal distance from all the cached fields, so tweens on different axes can run together. A
 * portrait offset is added to the child's z and subtracted from the focal distance. OnInitialize
 * must run before any of this, because every update reads the child and depth-of-field references
 * it caches.
 */
using UnityEngine;
using UnityEngine.Events;

//================================================================
/**
* @class MenuCamera
*
* @brief Moves the camera during menu mode.
*
* Allows slight motion of the camera to accomodate smooth panning
* of the camera across several stops.
*/
//================================================================
public class MenuCamera : CameraBase
{
	// Camera offset swaps for the current preview
	const float DOF_DIST_ZOOM_IN = 6.3f;
	const float DOF_DIST_ZOOM_OUT = 13.0f;
	const float DOF_DIST_WORKSHOP = 3.76f;
	const float MENU_ROUTE_PREVIEW_ZOOM_IN = 6.0f;
	/// <summary>
	/// Start of the splash zoom: a negative z that puts the camera 30 units back from its rest
	/// point before ZoomInFromSplash tweens it to 0.
	/// </summary>
	const float MENU_ROUTE_PREVIEW_ZOOM_FROM_SPLASH = -30.0f;
	const float MENU_WORKSHOP_ZOOM = 1.7f;

	/// <summary>
	/// Cached tween values. Each Update* callback overwrites one of them and then rebuilds from all
	/// of them, so tweens on different axes running at once keep each other's progress.
	/// </summary>
	float m_xPosition = 0f;
	float m_yPosition = 0f;
	float m_zPosition = 0f;
	float m_xRotation = 0f;
	
	float m_dofDistance = 0f;

	/// <summary>
	/// Holds 0 in landscape and -11 in portrait. For example, ZoomIn in portrait puts the camera at
	/// z = 6 - 11 = -5 and the focus at 6.3 + 11 = 17.3.
	/// </summary>
	float m_orientationOffset = 0f;
	Vector3 m_groupDefaultPosition;

	Transform m_camTransform;

	IDepthOfField m_dof;
	protected override void OnInitialize()
	{
		// Captured once, so height tweens become offsets from the placed position rather than
		// absolute heights.
		m_groupDefaultPosition = (transform.localPosition);

		// The camera must be the first child, because position, pitch and depth of field all act
		// on it.
		m_camTransform = transform.GetChild(0);
		m_dof = m_camTransform.GetComponent<IDepthOfField>();

		if(m_dof == null)
		{
			Console.LogError("Cannot set DepthOfField, component with IDepthOfField interface missing!", ConsoleCategory.Graphics, m_camTransform);
		}

		EventManager.AddListener(EventCollection.ChangeDeviceOrientation, OnOrientationChange);

		// Sets the orientation offset before the zero updates below, so the first rebuilt position
		// already includes it.
		OnOrientationChange();

		// Pushing 0 through each callback puts the rig into its rest pose, whatever the child's
		// placement in the scene was.
		UpdateScroll(0f);

		UpdateZoom(0f);

		UpdateHeight(0f);

		UpdateRotationX(0f);
	}

	public void ScrollToPreview(int index)
	{
		// Previews sit in a row along x. For example, index 2 with 25-unit spacing scrolls to x =
		// 50 over 0.75 seconds.
		float newX = index * ParameterCollection.MENU_ROUTE_PREVIEW_DISTANCE;

		TweenController.StartTween(m_xPosition, 
			newX, 
			0.75f, 
			UpdateScroll,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));
	}

	public void ZoomInFromSplash()
	{
		// Starts from fixed values rather than the current ones, so the camera snaps back 30 units
		// and the focus snaps to 1 before easing in. The extra action given to the zoom tween
		// raises the intro-finished event.
		TweenController.StartTween(
			MENU_ROUTE_PREVIEW_ZOOM_FROM_SPLASH,
			0f,
			1.5f,
			UpdateZoom,
			() => 
			{
				EventManager.TriggerEvent(EventCollection.MainMenu_IntroTranstitionFinished);
			},
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseOut));

		TweenController.StartTween(
			1.0f,
			DOF_DIST_ZOOM_OUT,
			1.5f,
			UpdateDOF,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseOut));
	}

	public void ZoomIn()
	{
		// Zoom and focus share the same duration and curve, so the focal distance moves in step
		// with the camera.
		TweenController.StartTween(m_zPosition,
			MENU_ROUTE_PREVIEW_ZOOM_IN,
			0.5f,
			UpdateZoom,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.Overshoot));

		TweenController.StartTween(m_dofDistance,
			DOF_DIST_ZOOM_IN,
			0.5f,
			UpdateDOF,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.Overshoot));
			
	}

	public void ZoomOut()
	{
		TweenController.StartTween(m_zPosition, 
			0f, 
			0.3f, 
			UpdateZoom,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.AnticipateAndEaseOut));

		TweenController.StartTween(m_dofDistance,
			DOF_DIST_ZOOM_OUT,
			0.3f,
			UpdateDOF,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.AnticipateAndEaseOut));
	}

	public void GotoWorkshop()
	{
		float ToWorkshopTime = 1.0f;
		TweenController.StartTween(m_zPosition,
			MENU_WORKSHOP_ZOOM,
			ToWorkshopTime,
			UpdateZoom,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));

		TweenController.StartTween(m_yPosition,
			ParameterCollection.MENU_WORKSHOP_HEIGHT,
			ToWorkshopTime,
			UpdateHeight,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));

		// Tweens the child's pitch to the negative of the group's own x angle, which offsets the
		// group's tilt.
		TweenController.StartTween(m_xRotation,
			-transform.localEulerAngles.x,
			ToWorkshopTime,
			UpdateRotationX,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));
		
		TweenController.StartTween(m_dofDistance,
			DOF_DIST_WORKSHOP,
			ToWorkshopTime,
			UpdateDOF,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));
	}

	public void ReturnFromWorkshop()
	{
		float ReturnTime = 1.0f;

		TweenController.StartTween(m_zPosition,
			0f,
			ReturnTime,
			UpdateZoom,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));

		TweenController.StartTween(m_yPosition,
			0f,
			ReturnTime,
			UpdateHeight,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));

		TweenController.StartTween(m_xRotation,
			0f,
			ReturnTime,
			UpdateRotationX,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));

		TweenController.StartTween(m_dofDistance,
			DOF_DIST_ZOOM_OUT,
			ReturnTime,
			UpdateDOF,
			new Tween.TweenTransition.Transition(Tween.TweenTransition.EaseBothDouble));
	}

	public void OverlayMenu()
	{
		// Only the focal distance changes; it is pulled in to 1 over a quarter second while the
		// camera stays where it is.
		TweenController.StartTween(m_dofDistance, 1f, 0.25f, UpdateDOF, new Tween.TweenTransition.Transition(Tween.TweenTransition.Linear));
	}
	
	void UpdateScroll(float newX)
	{
		m_xPosition = newX;
		UpdatePosition();
	}

	void UpdateZoom(float newZ)
	{
		m_zPosition = newZ;
		UpdatePosition();
	}

	void UpdateHeight(float newY)
	{
		m_yPosition = newY;
		UpdatePosition();
	}

	void UpdateRotationX(float newX)
	{
		m_xRotation = newX;
		UpdateRotation();
	}

	void UpdateDOF (float dofDist)
	{
		m_dofDistance = dofDist;
		ApplyDOF();
	}

	void ApplyDOF()
	{
		// Subtracting the offset adds 11 in portrait, which matches the camera being moved 11
		// units further back.
		m_dof.SetFocalDistance(m_dofDistance - m_orientationOffset);
	}

	void UpdatePosition()
	{
		// X and z go on the child and y goes on the group, so height moves the whole rig in the
		// group's parent space.
		m_camTransform.localPosition = new Vector3(m_xPosition, 0f, m_zPosition + m_orientationOffset);
		transform.localPosition = m_groupDefaultPosition + new Vector3(0f, m_yPosition, 0f);
	}

	void UpdateRotation()
	{
		m_camTransform.localRotation = Quaternion.Euler(m_xRotation, 0f, 0f);
	}

	void OnOrientationChange ()
	{
		if(DeviceOrientationInfo.isLandscape)
		{
			m_orientationOffset = 0f;
		}
		else
		{
			m_orientationOffset = -11f;
		}
		UpdatePosition();
		// Both are reapplied because the offset feeds both the position and the focal distance.
		ApplyDOF();
	}
}
