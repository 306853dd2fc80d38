/*
 * Plays one-shot sound effects from a fixed pool of twelve AudioSources on a singleton created on
 * first use. Every PlayOnce overload ends in PlayOnInstance. It claims the first source not
 * flagged active, routes it to the group's mixer group and places it in 2D or attached to a given
 * transform. It then plays either a random clip or one chosen by intensity. Every 0.1 s the
 * CheckActiveSources coroutine clears the flag of sources that have stopped playing and rebuilds
 * any that were destroyed.
 */
using System.Collections;
using UnityEngine;

using Audio;

public class SoundFXPlayer : MonoBehaviour 
{
	private const int MAX_SOURCES = 12; 

	private static SoundFXPlayer s_instance;

	private AudioSource[] m_audioSources;
	private bool[] m_sourceActive;
	
	private bool m_initialized;

	// CLASS METHODS ===========================================================================================

	private static SoundFXPlayer GetInstance 
	{
		get 
		{
			if (s_instance == null)
			{
				GameObject sfxPlayerObj = new GameObject("SoundFXPlayer");
				s_instance = sfxPlayerObj.AddComponent<SoundFXPlayer>();
				// AddComponent already runs OnEnable, and its coroutine runs up to its first wait
				// and initializes the pool. This check therefore normally finds the pool built and
				// does not create a second one.
				if (!s_instance.m_initialized)
				{
					s_instance.Initialize();
				}
			}
			return s_instance;
		}
	}

	public static void PlayOnce(AudioClipGroup group, float volume)
	{
		PlayOnce(group, volume, null, null);
	}

	public static void PlayOnce(AudioClipGroup group, float volume, Transform spatialPosition)
	{
		PlayOnce(group, volume, spatialPosition, null);
	}

	public static void PlayOnce(AudioClipGroup group, float volume, float intensity)
	{
		PlayOnce(group, volume, null, intensity);
	}

	public static void PlayOnce(AudioClipGroup group, float volume, Transform spatialPosition, float? intensity)
	{
		GetInstance.PlayOnInstance(group, volume, spatialPosition, intensity);
	}

	// INSTANCE METHODS ========================================================================================

	private void PlayOnInstance(AudioClipGroup group, float volume, Transform spatialPosition, float? intensity)
	{
		// With all twelve sources busy this returns null, and the sound is dropped without notice.
		AudioSource source = NextFreeSource();
		if (source != null)
		{
			source.outputAudioMixerGroup = group.MixerGroup;

			if (spatialPosition == null)
			{
				source.spatialBlend = 0f;
				// Non-spatial sounds are moved back under the player, which undoes any earlier
				// attachment to another transform.
				source.transform.parent = this.transform;
			}
			else
			{
				source.transform.parent = spatialPosition;
				source.transform.localPosition = Vector3.zero;
				source.spatialBlend = 1f;
			}

			if (!intensity.HasValue)
			{
				source.PlayOneShot (group.GetRandomClip (), volume);
			}
			else
			{
				source.PlayOneShot (group.GetClipByIntensity (intensity.Value), volume);	
			}

		}
	}

	private void Initialize ()
	{
		CreateAudioSourcePool ();
		m_initialized = true;
	}

	void OnEnable ()
	{
		StartCoroutine ("CheckActiveSources");
	}

	void OnDisable ()
	{
		StopCoroutine ("CheckActiveSources");
	}

	private void CreateAudioSourcePool ()
	{
		m_audioSources = new AudioSource[MAX_SOURCES];
		m_sourceActive = new bool[MAX_SOURCES];

		for (int i = 0; i < MAX_SOURCES; i++)
		{
			GameObject sourceObj = new GameObject("audioSource_" + i.ToString("000"));
			m_audioSources[i] = sourceObj.AddComponent<AudioSource>();
			m_sourceActive[i] = false;
			sourceObj.transform.parent = this.transform;
		}
	}

	private AudioSource NextFreeSource()
	{
		for (int i = 0; i < m_sourceActive.Length; i++)
		{
			if(!m_sourceActive[i] && m_audioSources[i] != null)
			{
				m_sourceActive[i] = true;
				return m_audioSources[i];
			}
		}
		return null;
	}

	private IEnumerator CheckActiveSources()
	{
		if (!m_initialized)
		{
			Initialize ();
		}

		while (true)
		{
			for (int i = 0; i < m_sourceActive.Length; i++)
			{
				// a source that played on an object destroyed since went with it: a new one takes its place
				if (m_audioSources[i] == null)
				{
					m_audioSources[i] = new GameObject("audioSource_" + i.ToString("000")).AddComponent<AudioSource>();
					m_audioSources[i].transform.parent = this.transform;
				}
				if(m_sourceActive[i] && !m_audioSources[i].isPlaying)
				{
					// A source is freed only at these checks, so after its clip ends it stays
					// unavailable for up to 0.1 s.
					m_sourceActive[i] = false;
				}
			}
			yield return new WaitForSeconds (0.1f);
		}
	}

}
