using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Shows one line per key in an on-screen panel that the F key toggles. A repeated key replaces its
/// line instead of adding a new one. A dirty flag limits rebuilding the text to frames after a
/// change.
/// </summary>
public class DebuggingOutput : MonoBehaviour
{
    [SerializeField]
    private bool m_hideAtStartup = true;

	public static DebuggingOutput Instance { get; private set; }

	private CanvasGroup m_group;

	private Text m_label;

	private Dictionary<string,string> m_outputMessages;

	private bool m_dirty = true;

    public bool IsActive
    {
        get { return m_label.enabled; }
    }

	/// <summary>
	/// Adding or replacing always marks the text for rebuild, even while the panel is hidden, so
	/// the next visible frame shows the change.
	/// </summary>
	public void AddOutput(string key, string value)
	{
	    if (m_outputMessages.ContainsKey(key))
	    {
            m_outputMessages[key] = value;
	    }
	    else
	    {
            m_outputMessages.Add(key, value);
        }
		m_dirty = true;
    }

	public void RemoveOutput(string key)
	{
	    try
	    {
            // Removing a missing key does nothing. Any exception, such as one for a null key, is
            // swallowed.
            m_outputMessages.Remove(key);
	    }
		catch
		{
		}
		m_dirty = true;
    }

	void Awake()
	{
        m_outputMessages = new Dictionary<string, string>();
        Instance = this;

        m_label = GetComponentInChildren<Text>();
        m_group = GetComponent<CanvasGroup>();
    }
	void Start () 
	{
        if (m_hideAtStartup)
        {
            m_label.enabled = false;
            m_group.alpha = 0f;
        }
        else
        {
            m_label.enabled = true;
            m_group.alpha = 1f;
        }
    }
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.F))
		{
			ToggleOutputDisplay();
		}

		// Needs both conditions: changes made while hidden stay pending until the panel is shown
		// again.
		if (m_label.enabled && m_dirty)
		{	
			string message = "Debug Info:\n\n";

			foreach (var pair in m_outputMessages)
			{
				message += pair.Value + "\n";
			}

			m_label.text = message;
			m_dirty = false;
		}
	}

	/// <summary>
	/// Public so other code can show or hide the panel without the key. Toggling does not mark the
	/// text dirty, so the last built text is shown.
	/// </summary>
	public void ToggleOutputDisplay()
	{
        m_label.enabled = !m_label.enabled;
        m_group.alpha = m_label.enabled ? 1f : 0f;
    }
}
