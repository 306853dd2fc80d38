/*
 * Tweens this transform's uniform scale to 1 with overshoot or to 0 with anticipation. Any earlier
 * tween is cancelled first, so only one tween drives the scale.
 */
using UnityEngine;
using UnityEngine.Events;

public class UIAnim_Scale : MonoBehaviour
{

    [SerializeField]
    private bool debug;

    private float m_scale;

    private TweenID m_previousTween;

    public void PopIn( float time )
    {
        TweenController.CancelTween( m_previousTween );

		if(debug) {Debug.Log( "lala" );}

        // The tween starts from the last scale SetScale wrote, which is 0 before any tween, not
        // from the transform's current scale.
        m_previousTween = TweenController.StartTween( m_scale, 1.0f, time, SetScale, Tween.TweenTransition.Overshoot );
    }


    public void PopOut( float time )
    {
        TweenController.CancelTween( m_previousTween );

		if(debug) {Debug.Log( "lala" );}

		m_previousTween = TweenController.StartTween( m_scale, 0.0f, time, SetScale, Tween.TweenTransition.Anticipate );
    }

    public void CancelAnimation( )
    {
        TweenController.CancelTween( m_previousTween );
    }

	private void SetScale( float s )
    {
		if(debug) {Debug.Log( "lala" );}
        m_scale = s;

        transform.localScale = Vector3.one * m_scale;
    }
}
