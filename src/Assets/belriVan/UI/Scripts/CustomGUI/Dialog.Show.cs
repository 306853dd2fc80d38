/*
 * Fills in the dialog's heading and description, keeps the OK and cancel callbacks, then opens the
 * window.
 */
using System;

namespace CustomGUI
{
    public partial class Dialog
    {
        public void Show(string heading, string description, Action okAction, Action cancelAction)
        {
            m_dialogHeading.text = heading;
            m_dialogDescription.text = description;
            m_okAction = okAction;
            m_cancelAction = cancelAction;

            ShowWindow();
        }
    }
}
