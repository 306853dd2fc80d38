/*
 * A pause overlay that, on show, fades a black backdrop up to its authored alpha and scales the
 * buttons in; on hide it reverses both. While shown, it hides itself when a resume, restart or
 * quit input event fires.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreen : ScreenBase
{
    [SerializeField]
    private Image m_darkenBackground;

    [SerializeField]
    private Transform[] m_buttons;

    private float m_darkenAlpha;

    protected override void Initialize()
    {
        // The alpha set on the image in the editor becomes the fade-in target before SetDarkening
        // overwrites it.
        m_darkenAlpha = m_darkenBackground.color.a;

        SetDarkening(0.0f);
        SetButtonScale(0.0f);
    }

    protected override void OnShow()
    {
        SetDarkening(0.0f);
        SetButtonScale(0.0f);

        TweenController.StartTween(0.0f, m_darkenAlpha, 0.75f,
            SetDarkening, Tween.TweenTransition.EaseBoth);
        TweenController.StartTween(0.0f, 1.0f, 0.5f,
            SetButtonScale, Tween.TweenTransition.Overshoot);


        EventManager.AddListener(EventCollection.Input_ResumeFromPause, HideScreen);
        EventManager.AddListener(EventCollection.Input_RestartSection, HideScreen);
        EventManager.AddListener(EventCollection.Input_QuitPlayMode, HideScreen);
    }

    protected override float OnHide()
    {
        // Fading from the current alpha lets a hide during the 0.75 s fade-in start from where the
        // backdrop is, while the buttons always shrink from full size.
        TweenController.StartTween(m_darkenBackground.color.a, 0.0f, 0.5f,
            SetDarkening, Tween.TweenTransition.EaseBoth);
        TweenController.StartTween(1.0f, 0.0f, 0.5f,
            SetButtonScale, Tween.TweenTransition.Anticipate);

        EventManager.RemoveListener(EventCollection.Input_ResumeFromPause, HideScreen);
        EventManager.RemoveListener(EventCollection.Input_RestartSection, HideScreen);
        EventManager.RemoveListener(EventCollection.Input_QuitPlayMode, HideScreen);


        // 10ms longer than the tween to ensure all close gracefully
        return 0.51f;
    }

    private void SetButtonScale(float scale)
    {
        for (int i = 0; i < m_buttons.Length; ++i)
        {
            m_buttons[i].localScale = new Vector3(scale, scale);
        }
    }

    private void SetDarkening(float darkness)
    {
        // The backdrop colour is always set to black, so only the alpha of the authored colour is
        // kept.
        m_darkenBackground.color = new Color(0.0f, 0.0f, 0.0f, darkness);
    }

	private void HideScreen()
	{
		ScreenBase.Hide<PauseScreen>();
	}
}
