/*
 * A dialog window that stores ok and cancel callbacks. A button press runs the callback that
 * matches it, then clears both callbacks and hides the window.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CustomGUI
{
    public partial class Dialog : Window
    {
        [SerializeField]
        private Text m_dialogHeading;
        [SerializeField]
        private Text m_dialogDescription;

        private Action m_okAction;
        private Action m_cancelAction;

        public void Show(string heading, string description, Action okAction)
        {
            // The single-callback form passes okAction into both slots, so either button runs it.
            Show(heading, description, okAction, okAction);
        }

        public void Hide()
        {
            m_okAction = null;
            m_cancelAction = null;

            HideWindow();
        }

        public void OnButton(bool positive)
        {
            if (positive)
            {
                if (m_okAction != null)
                {
                    m_okAction();
                }
            }
            else
            {
                if (m_cancelAction != null)
                {
                    m_cancelAction();
                }
            }

            // Hide nulls both callbacks after the chosen one returns, so a stale action is not
            // left for a later press.
            Hide();
        }
    }
}
