/*
 * Shows and hides the window through its CanvasGroup's alpha, interactivity and raycast blocking.
 * Opening from hidden pauses GameTime, and closing resumes it only if it was playing at that
 * opening.
 */
namespace CustomGUI {
	public partial class Window {
		#region window_functions
		public void ShowWindow () {
			if (!m_windowVisible) {
				m_playModeBeforeOpen = GameTime.playing;
				GameTime.Pause ();
			}
			SetWindowVisible (true);
		}

		public void HideWindow () {
			bool resume = m_windowVisible && m_playModeBeforeOpen;
			SetWindowVisible (false);
			if (resume) {
				GameTime.Play ();
			}
		}

		private void SetWindowVisible (bool visible) {
			m_windowGroup.alpha = visible ? 1f : 0f;
			m_windowGroup.interactable = visible;
			m_windowGroup.blocksRaycasts = visible;
			m_windowVisible = visible;
		}
		#endregion
	}
}
