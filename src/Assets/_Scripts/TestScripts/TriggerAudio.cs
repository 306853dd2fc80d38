using UnityEngine;
using Audio;

/// <summary>
/// Test input for audio: A plays a clip from a group once, and L plays the loop clips one after
/// another in order.
/// </summary>
public class TriggerAudio : MonoBehaviour 
{
    [SerializeField]
    private AudioClip[] m_loopSources;

	private int m_loopIndex;

	[SerializeField]
	private AudioClipGroup m_triggeredGroup;
    private LoopAudioSource m_loopedSource;

    // Use this for initialization
	void Start ()
	{
        m_loopedSource = GetComponent<LoopAudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
            Debug.Log("Play random audio..");
            SoundFXPlayer.PlayOnce(m_triggeredGroup, 1f);
        }

		if (Input.GetKeyDown(KeyCode.L))
		{
            // An empty m_loopSources array makes this index throw.
            Debug.Log("Play loop audio " + m_loopIndex + ": " + m_loopSources[m_loopIndex].name);
            m_loopedSource.PlayLoop(m_loopSources[m_loopIndex]);

			// Wraps around, so with 3 clips presses play 0, 1, 2, 0.
			m_loopIndex++;
			if (m_loopIndex >= m_loopSources.Length)
			{
				m_loopIndex =0;
			}
		}

	}
}
