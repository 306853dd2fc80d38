/*
 * Part of Window holding its canvas group and visibility flag; Start calls HideWindow.
 */
using UnityEngine;

namespace CustomGUI {
	public partial class Window : MonoBehaviour {
		[SerializeField]
		protected CanvasGroup m_windowGroup;
		protected bool m_windowVisible;
		
		// internal vars
		private bool m_playModeBeforeOpen = false;

		#region unity_functions
		void Start () {
			HideWindow();
		}
		#endregion
	}
}
