/*
 * Slides a UI element horizontally between its original anchored position and an offset of
 * m_slideDistance by tweening a 0-to-1 visibility. Initialize must run first to record the resting
 * position and start the element hidden.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIAnim_Slide : MonoBehaviour
{
	[SerializeField]
	private float m_slideDistance;

	private float m_visibility;
	private TweenID m_previousTween;
	private RectTransform m_rectTransform;
	private Vector2 m_originalPos;

	public void Initialize()
	{
		m_rectTransform = (RectTransform)transform;
		m_originalPos = m_rectTransform.anchoredPosition;
		SetVisibility(0.0f);
	}

	public void PopIn( float time )
	{
		TweenController.CancelTween( m_previousTween );

		m_previousTween = TweenController.StartTween( m_visibility, 1.0f, time, SetVisibility, Tween.TweenTransition.Overshoot );
	}

	public void PopOut( float time )
	{
		TweenController.CancelTween( m_previousTween );

		m_previousTween = TweenController.StartTween( m_visibility, 0.0f, time, SetVisibility, Tween.TweenTransition.Anticipate );
	}
	
	public void CancelAnimation()
	{
		TweenController.CancelTween(m_previousTween);
	}
	
	private void SetVisibility( float s )
	{
		m_visibility = s;

		// Example: distance 200 at visibility 0.25 gives x + 150; overshoot above 1 pushes the
		// element past the original position the other way.
		float diff = (( 1.0f - m_visibility) * m_slideDistance);
		m_rectTransform.anchoredPosition = new Vector2( m_originalPos.x + diff, m_originalPos.y );
	}
}
