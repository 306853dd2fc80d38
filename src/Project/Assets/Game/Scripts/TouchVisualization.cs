/*
 * Draws a touch marker and an animated direction marker on the UI canvas from the drag input
 * passed to UpdateVisualization, converting screen pixels into canvas units. The scale is
 * recomputed one frame after each orientation change. The markers are hidden on finishing a
 * section, losing control or crashing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TouchVisualization : MonoBehaviour
{
	#region inspector fields

	[SerializeField] private Image m_touchImage;
	[SerializeField] private Image m_touchDirectionImage;
	[SerializeField] private float m_dragAnimSpeed = 1f;

	#endregion

	#region fields

	private Vector2 m_touchPosition;
	private bool m_dragActive;
	private Vector2 m_screenCenter;
	private Vector2 m_scaleFactor;
	private RectTransform m_canvasTransform;

	#endregion

	#region methods

	private void OnEnable()
	{
		EventManager.AddListener(EventCollection.OnFinishSection, Hide);
		EventManager.AddListener(EventCollection.OnLoseControl, Hide);
		EventManager.AddListener(EventCollection.OnCrashEndingRun, Hide);
	}

	private void OnDisable()
	{
		EventManager.RemoveListener(EventCollection.OnFinishSection, Hide);
		EventManager.RemoveListener(EventCollection.OnLoseControl, Hide);
		EventManager.RemoveListener(EventCollection.OnCrashEndingRun, Hide);
	}

	private void Start()
	{
		m_canvasTransform = FindObjectOfType<CanvasScaler>().GetComponent<RectTransform>();
		EventManager.AddListener(EventCollection.ChangeDeviceOrientation, OnOrientationChange);

		OnOrientationChange();

		// Set to true so the call below sees a change of state and disables both images at start.
		m_dragActive = true;
		UpdateVisualization(false, Vector2.zero, true, true, true);
	}

	private void OnDestroy()
	{
		EventManager.RemoveListener(EventCollection.ChangeDeviceOrientation, OnOrientationChange);
	}

	// unity bug: did not adjust rect transform within same update
	private void OnOrientationChange()
	{
		StartCoroutine("UpdateScreenLayoutParameter");
	}

	/// <summary>
	/// Adjusts in-game UI pixels by current screen resolution
	/// </summary>
	private IEnumerator UpdateScreenLayoutParameter()
	{
		// Waits one frame so the canvas rect reflects the new orientation; e.g. a 1920-wide canvas
		// on a 960-pixel screen gives an x scale of 2.
		yield return null;
		m_scaleFactor = new Vector2(
			m_canvasTransform.rect.width / Screen.width,
			m_canvasTransform.rect.height / Screen.height);
		m_screenCenter = m_canvasTransform.sizeDelta * 0.5f;
	}

	private void Hide()
	{
		UpdateVisualization(false, Vector2.zero, false, false, false);
	}

	public void UpdateVisualization(bool dragActive, Vector2 dragPos, bool relativeDrag, bool inputX, bool inputY)
	{
		dragPos.Scale(m_scaleFactor);

		if (m_dragActive != dragActive)
		{
			// The position where the drag state changed is kept as the anchor for relative drags
			// and for pinned axes.
			m_touchPosition = dragPos;
			m_touchImage.enabled = dragActive;
			m_touchDirectionImage.enabled = dragActive;
			m_touchImage.rectTransform.anchoredPosition = m_touchPosition;
		}

		if (dragActive)
		{
			if (!inputX)
			{
				dragPos.x = m_touchPosition.x;
			}
			if (!inputY)
			{
				dragPos.y = m_touchPosition.y;
			}

			if (!relativeDrag)
			{
				m_touchImage.rectTransform.anchoredPosition = dragPos;
				// The direction marker loops from halfway between the screen center and the finger
				// out to the finger every m_dragAnimSpeed seconds; with speed 1 and Time.time 3.25
				// the factor is 0.625. m_dragAnimSpeed must be non-zero.
				m_touchDirectionImage.rectTransform.anchoredPosition = Vector2.Lerp(m_screenCenter, dragPos, 0.5f + 0.5f * (Time.time % m_dragAnimSpeed) / m_dragAnimSpeed);
			}
			else
			{
				// Here it loops from the drag start to the finger, with the factor running 0 to 1
				// each cycle.
				m_touchDirectionImage.rectTransform.anchoredPosition = Vector2.Lerp(m_touchPosition, dragPos, (Time.time % m_dragAnimSpeed) / m_dragAnimSpeed);
			}
		}
		m_dragActive = dragActive;
	}

	#endregion
}
