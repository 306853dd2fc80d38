/*
 * Fades an Image's alpha between zero and its original alpha using tweens. Initialize must run
 * first to capture that alpha and hide the image. PopIn and PopOut cancel the running tween and
 * start from the current m_alpha, so a fade reversed halfway continues from where it is.
 */
using Tween;
using UnityEngine;
using UnityEngine.UI;

public class UIAnim_Fade : MonoBehaviour
{
    private float m_alpha;
    private float m_origAlpha;
    private TweenID m_previousTween;
    private Image m_target;

    public void Initialize()
    {
        m_target = GetComponent<Image>(); 
        m_origAlpha = m_target.color.a;
        SetVisibility( 0 );
    }

    public void PopIn( float time )
    {
        TweenController.CancelTween( m_previousTween );
        m_previousTween = TweenController.StartTween( m_alpha, 1, time, SetVisibility, TweenTransition.EaseOut );
    }

    public void PopOut( float time )
    {
        TweenController.CancelTween( m_previousTween );
        m_previousTween = TweenController.StartTween( m_alpha, 0, time, SetVisibility, TweenTransition.EaseIn );
    }

    public void CancelAnimation()
    {
        TweenController.CancelTween( m_previousTween );
    }

    private void SetVisibility( float s )
    {
        m_alpha = s;
        Color c = m_target.color;
        // For example, original alpha 0.8 and visibility 0.5 give 0.4.
        c.a = m_alpha * m_origAlpha;
        m_target.color = c;
    }
}
