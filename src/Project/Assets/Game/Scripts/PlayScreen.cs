/*
 * Drives the in-run HUD: input bars redrawn every frame, a live time readout against the section's
 * best time, and a tap panel that prompts the player to start, retry or continue. OnShow registers
 * the run events and starts the timer coroutine, and OnHide removes them and stops it; both go
 * through RemoveAllListeners, so the same set is dropped each time. The tap panel's text,
 * visibility and interactivity are kept in fields, so a resume after pause can show it again as it
 * was.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Text;

public class PlayScreen : ScreenBase
{
	#region inspector fields

	[SerializeField] private CanvasGroup m_liveTimePanel;
	[SerializeField] private CanvasGroup m_tapPanel;
	[SerializeField] private UIAnim_Slide m_menuButton_Slider;
	[SerializeField] private UIAnim_Slide m_liveTimePanel_Slider;

	[SerializeField] private RectTransform m_steerBar_pos;
	[SerializeField] private RectTransform m_steerBar_neg;
	[SerializeField] private RectTransform m_accelBar_pos;
	[SerializeField] private RectTransform m_accelBar_neg;

	#endregion

	#region fields

	private Text m_tapPanelText;
	private Text m_timePanelText;
	private StringBuilder m_timePanelStringBuilder;

	private bool m_tapPanelVisible;
	private bool m_tapPanelInteractive;

	private float m_bestTime;

	#endregion

	#region parameters

	private InputMethod m_input;

	#endregion

	#region methods

	void Update()
	{
		m_input = InputManager.input;

		float steer, accel;
		m_input.GetInput(out steer, out accel);
		// Positive steer grows the positive bar and negative steer the other, up to 49 units each;
		// e.g. steer -0.5 gives the negative bar 24.5 and the positive bar 0.
		m_steerBar_pos.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Max(0, steer * 49));
		m_steerBar_neg.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Max(0, -steer * 49));
		// The acceleration bars are swapped relative to steering: positive accel grows the _neg
		// bar and negative accel the _pos bar, up to 43 units.
		m_accelBar_pos.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(0, -accel * 43));
		m_accelBar_neg.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Mathf.Max(0, accel * 43));
	}

	protected override void Initialize()
	{
		m_tapPanelText = m_tapPanel.GetComponentInChildren<Text>();
		m_timePanelText = m_liveTimePanel.GetComponentInChildren<Text>();
		m_timePanelStringBuilder = new StringBuilder(30);
		m_liveTimePanel_Slider.Initialize();
		m_menuButton_Slider.Initialize();
	}

	protected override void OnShow()
	{
		SetTapPanelAlpha(0);
		// Clears registrations left from an earlier show before adding the set again.
		RemoveAllListeners();
		EventManager.AddListener(EventCollection.ReadyToRun, OnReadyToRun);
		EventManager.AddListener(EventCollection.OnCrashEndingRun, OnCrash);
		EventManager.AddListener(EventCollection.OnFinishSection, OnFinish);
		EventManager.AddListener(EventCollection.Input_TapPanel, OnTapPanel);
		EventManager.AddListener(EventCollection.PlayScreenRestoredAfterPause, OnResumePaused);
		StartCoroutine("UpdateTimer");
		m_liveTimePanel_Slider.PopIn(0.5f);
		m_menuButton_Slider.PopIn(0.5f);
	}

	protected override float OnHide()
	{
		RemoveAllListeners();
		StopCoroutine("UpdateTimer");
		m_liveTimePanel_Slider.PopOut(0.5f);
		m_menuButton_Slider.PopOut(0.5f);
		// Slightly longer than the 0.5 s pop-out, so ScreenBase deactivates the object only after
		// the slides finish.
		return 0.51f;
	}

	private void RemoveAllListeners()
	{
		EventManager.RemoveListener(EventCollection.ReadyToRun, OnReadyToRun);
		EventManager.RemoveListener(EventCollection.OnCrashEndingRun, OnCrash);
		EventManager.RemoveListener(EventCollection.OnFinishSection, OnFinish);
		EventManager.RemoveListener(EventCollection.Input_TapPanel, OnTapPanel);
		EventManager.RemoveListener(EventCollection.PlayScreenRestoredAfterPause, OnResumePaused);
		EventManager.RemoveListener(EventCollection.ButtonEnter, OnTapPanel);
	}

	private void OnReadyToRun()
	{
		// One-shot: OnRun removes itself on its first call, so the Start panel hides once per
		// ready-up.
		EventManager.AddListener(EventCollection.OnRun, OnRun);
		m_bestTime = SaveManager.Tracks.GetCurrentSectionParameter().bestTime;
		UpdateTime(0);
		ShowTapPanel("Start", false);
	}

	private void OnRun()
	{
		EventManager.RemoveListener(EventCollection.OnRun, OnRun);
		HideTapPanel();
	}

	private void OnCrash()
	{
		ShowTapPanel("Retry", true);
	}

	private void OnFinish()
	{
		ShowTapPanel("Continue", true);
	}

	private void OnResumePaused()
	{
		if (m_tapPanelVisible)
		{
			// Re-runs the fade-in with the stored text and interactivity, because the panel was
			// visible when the pause began.
			ShowTapPanel();
		}
	}

	/// <summary>
	/// will be called when player confirms the tap panel
	/// </summary>
	private void OnTapPanel()
	{
		EventManager.TriggerEvent(EventCollection.OnContinue);
		HideTapPanel();
	}

	private void ShowTapPanel()
	{
		ShowTapPanel(m_tapPanelText.text, m_tapPanelInteractive);
	}

	private void ShowTapPanel(string message, bool tapPanelInteractive)
	{
		m_tapPanelInteractive = tapPanelInteractive;
		m_tapPanelText.text = message;
		TweenController.StartTween(0, 1, 0.25f, SetTapPanelAlpha);
		m_tapPanelVisible = true;
		EventManager.AddListener(EventCollection.ButtonEnter, OnTapPanel);
	}

	private void HideTapPanel()
	{
		TweenController.StartTween(1, 0, 0.25f, SetTapPanelAlpha);
		m_tapPanelVisible = false;
		EventManager.RemoveListener(EventCollection.ButtonEnter, OnTapPanel);
	}

	private void SetTapPanelAlpha(float alpha)
	{
		m_tapPanel.alpha = alpha;
		bool interactable = (alpha > 0.1f);
		// The panel only takes clicks when mostly visible and flagged interactive; e.g. at alpha
		// 0.05 during a fade-out it blocks nothing. The Start panel is never interactive, though
		// ButtonEnter still reaches OnTapPanel.
		m_tapPanel.blocksRaycasts = interactable && m_tapPanelInteractive;
		m_tapPanel.interactable = interactable && m_tapPanelInteractive;
	}

	private void UpdateTime()
	{
		UpdateTime(GameTime.trackTime);
	}

	private void UpdateTime(float time)
	{
		// Resets the reused builder instead of allocating a new one each tick.
		m_timePanelStringBuilder.Length = 0;
		float delta = time - m_bestTime;
		m_timePanelStringBuilder.Append($"Time: {time.ToString("0.0")}\nBest: {m_bestTime.ToString("0.0")}");
		// A positive delta means slower than best: time 12.3 against best 10.0 gives red "(-2.3)".
		// A tie or a faster time shows green, e.g. "(+0.0)".
		if (delta > 0)
			m_timePanelStringBuilder.Append("<color=#ee6258> (-");
		else
			m_timePanelStringBuilder.Append("<color=#72c964> (+");
		m_timePanelStringBuilder.Append($"{Mathf.Abs(delta).ToString("0.0")})</color>");
		m_timePanelText.text = m_timePanelStringBuilder.ToString();
	}

    #endregion

    #region coroutines

    /// <summary>
    /// periodically updates time output on screen
    /// </summary>
    private IEnumerator UpdateTimer()
	{
		while (true)
		{
			UpdateTime();
			// Refreshes 20 times a second until OnHide stops the coroutine by the same name.
			yield return new WaitForSeconds(0.05f);
		}
	}
	#endregion
}
