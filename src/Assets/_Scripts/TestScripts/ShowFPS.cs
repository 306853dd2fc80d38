using UnityEngine;
using UnityEngine.UI;
using System.Text;

/// <summary>
/// Shows frames per second averaged over the last m_sampleCount frames, measured in real time so
/// time scaling has no effect. The frame times sit in a ring buffer with a running sum, so each
/// update costs the same however many samples there are.
/// </summary>
public class ShowFPS : MonoBehaviour
{
	[SerializeField]
	private int m_sampleCount = 10;

	[SerializeField]
	private bool m_customInt2String = true;
    private char m_appendNumber = '0';

	private float[] m_frameTimes;
	private int		m_arrayIndex;

	private float	m_sum;

	private float	m_lastRealTime;

	private Text	m_text;

	// Use this for initialization
	void Start () 
	{
		m_frameTimes = new float[m_sampleCount];
		m_lastRealTime = Time.realtimeSinceStartup;
		m_text = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		float deltaRealTime		= Time.realtimeSinceStartup - m_lastRealTime;

		m_lastRealTime			= Time.realtimeSinceStartup;

		// Swaps the oldest sample for the newest in the running sum.
		m_sum -= m_frameTimes[m_arrayIndex];
		m_frameTimes[m_arrayIndex] = deltaRealTime;
		m_sum += m_frameTimes[m_arrayIndex];

		m_arrayIndex++;

		if (m_arrayIndex >= m_sampleCount)
		{
			m_arrayIndex = 0;
		}
		
		if (m_text != null)
		{
			// For example, 10 samples of 0.02 s sum to 0.2, and 10 / 0.2 gives 50. While the
			// buffer still holds zeros from start-up, the reading is high.
			int fpsValue = Mathf.RoundToInt(m_sampleCount / m_sum);
            
            StringBuilder sb = Helper.Strings.GetStringBuilder();

            sb.Append("FPS: ");
            sb.Append(Helper.Conversion.Int2String(fpsValue, 2, 3));

		    m_text.text = Helper.Strings.GetResultAndReleaseStringBuilder();
		}
	}
}
