using UnityEngine;
using Audio;

public class AudioBlendTest : MonoBehaviour
{
	public BlendedAudioSource m_source;
	public float m_maxIntensity = 10f;

    // Use this for initialization
    void Start ()
    {
		m_source.Play();
    }

    // Update is called once per frame
    void Update ()
    {
		// Mouse x across the window maps to 0..m_maxIntensity. Outside the window it goes below or
		// above that range.
		m_source.SetIntensity(m_maxIntensity * (Input.mousePosition.x/Screen.width));

		// Mouse y gives volume 0..1.
		m_source.SetVolume( Input.mousePosition.y/Screen.height);
	}
}
