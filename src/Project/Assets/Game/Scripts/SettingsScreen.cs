/*
 * Shows the build version and keeps the quality and input labels current while visible, refreshing
 * them on show and on each change event until hidden.
 */
using Tween;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class SettingsScreen : ScreenBase
{
	#region inspector fields

	[SerializeField] private UIAnim_Slide m_closeButton;
	[SerializeField] private UIAnim_Fade m_background;
	[SerializeField] private Text m_versionLabel;
	[SerializeField] private Text m_qualityLabel;
	[SerializeField] private Text m_inputLabel;
	
	#endregion

	#region methods

	protected override void Initialize()
	{
		m_closeButton.Initialize();
		m_background.Initialize();
		m_versionLabel.text = "Build v" + Version.FullVersion + "\n" + Version.Date;
	}

	protected override void OnShow()
	{
		EventManager.AddListener(EventCollection.QualityLevel_HasChanged, UpdateQualityLevelLabel);
		EventManager.AddListener(EventCollection.InputMethod_HasChanged, UpdateInputLabel);
		// The change events only fire on changes, so the labels are filled here once for the
		// current values.
		UpdateQualityLevelLabel();
		UpdateInputLabel();
		m_closeButton.PopIn(0.5f);
		m_background.PopIn(0.8f);
	}

	protected override float OnHide()
	{
		EventManager.RemoveListener(EventCollection.QualityLevel_HasChanged, UpdateQualityLevelLabel);
		EventManager.RemoveListener(EventCollection.InputMethod_HasChanged, UpdateInputLabel);
		m_closeButton.PopOut(0.5f);
		m_background.PopOut(0.8f);
		// Just past the 0.8 s background fade, so ScreenBase deactivates the screen after the fade
		// ends.
		return 0.81f;
	}

	private void UpdateQualityLevelLabel()
	{
		m_qualityLabel.text = "Quality Level:\n" + QualityManager.currentLevelName;
	}

	private void UpdateInputLabel()
	{
		m_inputLabel.text = "Input: " + InputManager.inputType;
	}

	#endregion
}
