// Stand-in for Unity's AudioSource (Unity can't be had here): keeps what is set; nothing sounds.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private AudioClip m_clip;
		private float m_volume = 1f;
		private bool m_loop;
		private float m_spatialBlend;
		private float m_minDistance = 1f;
		private float m_maxDistance = 500f;
		private Audio.AudioMixerGroup m_outputAudioMixerGroup;
		private bool m_playing;
		internal AudioClip m_lastOneShotClip;
		internal float m_lastOneShotVolume;

		public AudioClip clip { get { return m_clip; } set { m_clip = value; } }
		public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
		public bool loop { get { return m_loop; } set { m_loop = value; } }
		public float spatialBlend { get { return m_spatialBlend; } set { m_spatialBlend = Mathf.Clamp01(value); } }
		public float minDistance { get { return m_minDistance; } set { m_minDistance = value; } }
		public float maxDistance { get { return m_maxDistance; } set { m_maxDistance = value; } }
		public Audio.AudioMixerGroup outputAudioMixerGroup { get { return m_outputAudioMixerGroup; } set { m_outputAudioMixerGroup = value; } }
		// A clip has no length here, so playback lasts until Stop or until the source is disabled; a one-shot ends at once.
		public bool isPlaying { get { return m_playing; } }

		public void Play()
		{
			m_playing = m_clip != null && enabled && gameObject.activeInHierarchy;
		}

		public void Stop()
		{
			m_playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			m_lastOneShotClip = clip;
			m_lastOneShotVolume = volumeScale;
		}

		private void OnDisable()
		{
			m_playing = false;
		}
	}
}
