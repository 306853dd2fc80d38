/*
 * Plays looping clips on two child AudioSources and crossfades between them. If the main source is
 * playing, PlayLoop swaps the sources so the old loop becomes the fading one. It then starts the
 * new clip silent and restarts the FadeLoops coroutine. FadeLoops raises the new source toward the
 * requested volume while lowering the old one, then stops and deactivates the old source.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Audio
{

	// Adds a little more control in relation to volume and audio mixer group output of what Unity's loop function provides. 
	// Additionally provides a crossfading feature for switching between two loops over a specific timespan.
	public class LoopAudioSource : MonoBehaviour 
	{
#pragma warning disable 649
		
		[SerializeField] private bool m_useBlending;
		[SerializeField] private AudioMixerGroup m_mixerGroup;
		[SerializeField] private bool m_is3DSound = false;

		private AudioSource m_sourceMain;
		private AudioSource m_sourceFadeOut;
		private float m_fadeVolume;

		/// <summary>
		/// SetVolume only changes this stored default. It leaves a loop that is already playing
		/// alone and applies from the next PlayLoop(clip).
		/// </summary>
		[SerializeField] private float m_volume = 1f;
		[SerializeField] private float m_crossfadeTime = 1f;

#pragma warning restore 649

		public bool IsPlayingLoop { get; private set; }

		// LIFE CYCLE ==============================================================================================
		
		private void Awake() 
		{
			// The mixer group and 3D setting are copied into both sources here, so changing them
			// after Awake has no effect.
			m_sourceMain = CreateAudioSource();
			m_sourceFadeOut = CreateAudioSource();
		}

		// =========================================================================================================
		
		public void SetVolume(float volume)
		{
			m_volume = volume;
		}

		public void PlayLoop(AudioClip clip)
		{
			PlayLoop(clip, m_volume, m_crossfadeTime);
		}

		public void StopSound()
		{
			m_sourceMain.Stop();
			m_sourceFadeOut.Stop();
			IsPlayingLoop = false;
		}

		private AudioSource CreateAudioSource()
		{
			GameObject obj = new GameObject(this.gameObject.name + "_" + this.GetType().Name + "_audioSource");

			obj.transform.parent = this.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.localScale = Vector3.one;

			AudioSource audio = obj.AddComponent<AudioSource>();
			audio.minDistance = 5f;
			audio.maxDistance = 500f;
			audio.outputAudioMixerGroup = m_mixerGroup;
			audio.spatialBlend = m_is3DSound ? 1f : 0f;
			
			return audio;
		}


		protected void PlayLoop(AudioClip clip, float volume, float blendTime)
		{
			// Swapping keeps the audible source as the one that fades out. If neither source is
			// playing, the main source is reused and nothing fades.
			if (m_sourceMain.isPlaying)
			{
				AudioSource swap = m_sourceFadeOut;
				m_sourceFadeOut = m_sourceMain;
				m_sourceMain = swap;
			}

			m_sourceMain.gameObject.SetActive(true);
			m_sourceMain.loop = true;
			m_sourceMain.clip = clip;
			m_sourceMain.Play();
			m_sourceMain.volume = 0f;

			StopCoroutine("FadeLoops");
			m_fadeVolume = volume;
			StartCoroutine("FadeLoops", blendTime);

			IsPlayingLoop = true;
		}

		private System.Collections.IEnumerator FadeLoops(float blendTime)
		{
			Console.LogDebug("Will play loop: " + m_sourceMain.clip.name, ConsoleCategory.Audio);

			float invBlendTime = 1f / blendTime;
			float delta = 0;

			// Volume moves once per frame. With blendTime 1 s, volume 0.8 and 0.02 s frames, delta
			// is 0.02, so the new source gains 0.016 per frame and reaches 0.8 after 50 frames. A
			// target volume of 0 skips the loop and stops the old source at once.
			while (m_sourceMain.volume < m_fadeVolume)
			{
				yield return null;

				delta = Time.deltaTime * invBlendTime;
				m_sourceFadeOut.volume -= delta;
				m_sourceMain.volume += delta * m_fadeVolume;
			}
			m_sourceMain.volume = m_fadeVolume;
			m_sourceFadeOut.Stop();
			m_sourceFadeOut.gameObject.SetActive(false);
		}
	} 
}
