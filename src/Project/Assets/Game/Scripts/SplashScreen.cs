/*
 * Holds the splash for m_waitTime seconds, or skips the wait in editor test mode, then fades it
 * out and destroys it. Both paths raise HideSplashScreen, and its listener FadeOut removes itself
 * so the fade runs once.
 */
using System.Collections;
using Tween;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SplashScreen : ScreenBase
{
	#region inspector fields

	[SerializeField] private float m_waitTime = 2;
	[SerializeField] private float m_fadeDuration = 1;

	#endregion

	#region fields

	private CanvasGroup m_canvasGroup;
	private float m_invFadeDuration = 1f;

	#endregion

	#region methods

	protected override void Initialize()
	{
		m_canvasGroup = GetComponent<CanvasGroup>();
		m_invFadeDuration = 1f / m_fadeDuration;
	}

	protected override void OnShow()
	{
		EventManager.AddListener(EventCollection.HideSplashScreen, FadeOut);
		if (!Game.IsEditorTestMode)
		{
			StartCoroutine(AutoContinue());
		}
		else
		{
			EventManager.TriggerEvent(EventCollection.HideSplashScreen);
		}
	}

	protected override float OnHide()
	{
		EventManager.RemoveListener(EventCollection.HideSplashScreen, FadeOut);
		// Nothing to wait for, so ScreenBase deactivates the screen with no delay.
		return 0;
	}

	private void FadeOut()
	{
		EventManager.RemoveListener(EventCollection.HideSplashScreen, FadeOut);
		// Alpha tweens from 1 to 0 over m_fadeDuration with ease-in;
		// ScreenBase.Destroy<SplashScreen> is passed to the tween alongside SetAlpha.
		TweenController.StartTween(1, 0, m_fadeDuration, SetAlpha, ScreenBase.Destroy<SplashScreen>, TweenTransition.EaseIn);
	}

	private void SetAlpha(float alpha)
	{
		m_canvasGroup.alpha = alpha;
	}

	#endregion

	#region coroutines

	private IEnumerator AutoContinue()
	{
		yield return new WaitForSeconds(m_waitTime);
		EventManager.TriggerEvent(EventCollection.HideSplashScreen);
	}

	#endregion
}
