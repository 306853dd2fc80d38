/*
 * Test harness: the number keys 1 to 6 each start a two-second tween from −2 to 2 with a different
 * easing, moving this object up and down around where it started.
 */
using UnityEngine;

public class TweenTester : MonoBehaviour
{
	Vector3 zeroPosition;

	void Start()
	{
		zeroPosition = transform.position;
	}

	void Update()
	{
		if( Input.GetKeyDown( KeyCode.Alpha1 ) )
		{
			TweenController.StartTween( -2, 2, 2, UpdatePosition, Tween.TweenTransition.Linear );
		}
		if( Input.GetKeyDown( KeyCode.Alpha2 ) )
		{
			TweenController.StartTween( -2, 2, 2, UpdatePosition, Tween.TweenTransition.EaseIn );
		}
		if( Input.GetKeyDown( KeyCode.Alpha3 ) )
		{
			TweenController.StartTween( -2, 2, 2, UpdatePosition, Tween.TweenTransition.EaseOut );
		}
		if( Input.GetKeyDown( KeyCode.Alpha4 ) )
		{
			TweenController.StartTween( -2, 2, 2, UpdatePosition, Tween.TweenTransition.EaseBoth );
		}
		if( Input.GetKeyDown( KeyCode.Alpha5 ) )
		{
			TweenController.StartTween( -2, 2, 2, UpdatePosition, Tween.TweenTransition.Overshoot );
		}
		if( Input.GetKeyDown( KeyCode.Alpha6 ) )
		{
			TweenController.StartTween( -2, 2, 2, UpdatePosition, Tween.TweenTransition.Anticipate );
		}
	}

	void UpdatePosition( float y )
	{
		// The tweened value becomes the vertical offset from the start position. If several tweens
		// overlap, each writes the position, so the one updated last in a frame wins.
		transform.position = new Vector3( 0, y, 0 ) + zeroPosition;
	}
}
