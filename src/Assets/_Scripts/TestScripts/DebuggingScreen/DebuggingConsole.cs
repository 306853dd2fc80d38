/*
 * Shows the most recent log lines in an on-screen panel that the F key toggles. Instance is set in
 * Awake, so AddOutput works only once this component has woken.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class DebuggingConsole : MonoBehaviour
{
	public static DebuggingConsole Instance { get; private set; }

	private CanvasGroup m_group;

	private Text m_label;

	private List<string> m_outputMessages;

    public bool IsActive
    {
        get { return m_label.enabled; }
    }

	public void AddOutput(string value)
	{
       m_outputMessages.Add(value);
		
		// Keeps at most 44 lines: the 45th message drops the oldest.
		if (m_outputMessages.Count > 44)
		{
			m_outputMessages.RemoveAt(0);
		}
	}
	void Awake()
	{
	    m_outputMessages = new List<string>();
        Instance = this;

        m_label = GetComponentInChildren<Text>();
        m_group = GetComponent<CanvasGroup>();
    }
	void Start () 
	{
        m_label.enabled = false;
        m_group.alpha = 0f;
    }
	void Update()
	{
        if (Input.GetKeyDown(KeyCode.F))
        {
            m_label.enabled = !m_label.enabled;
            m_group.alpha = m_label.enabled ? 1f : 0f;

            // Hiding the panel clears the lines, so reopening starts with an empty log.
            if (!m_label.enabled)
            {
                m_outputMessages.Clear();
            }
        }

		if (m_label.enabled)
		{
			// The text is rebuilt each frame while the panel is visible.
			string message = "Debug Log:\n\n";

			for (int i = 0 ; i < m_outputMessages.Count ; i++)
			{
				message += m_outputMessages[i] + "\n";
			}

			m_label.text = message;
		}
	}
}
