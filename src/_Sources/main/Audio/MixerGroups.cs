/*
 * Asset that bundles the master, music, interface and sfx mixers with an On and an Off snapshot
 * for each of music, interface and sfx, so other code can reach them from one place. The mixers
 * are returned as assigned.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Audio
{
	[CreateAssetMenu(fileName = "AudioMixerGroups", menuName = "Pelnevia Industries/AudioMixerGroups", order = 260)]
	public partial class MixerGroups : ScriptableObject 
	{
#pragma warning disable 649

		[SerializeField] 
		private AudioMixer m_master;

		[SerializeField] 
		private AudioMixer m_music;

		[SerializeField] 
		private AudioMixer m_interface;
		
		[SerializeField] 
		private AudioMixer m_sfx;

		[SerializeField] 
		private AudioMixerSnapshot m_sfxOn;

		[SerializeField] 
		private AudioMixerSnapshot m_sfxOff;

		[SerializeField] 
		private AudioMixerSnapshot m_musicOn;

		[SerializeField] 
		private AudioMixerSnapshot m_musicOff;

		[SerializeField] 
		private AudioMixerSnapshot m_interfaceOn;

		[SerializeField] 
		private AudioMixerSnapshot m_interfaceOff;

#pragma warning restore 649

		public AudioMixer Master { get { return m_master; }}
		public AudioMixer Music { get { return m_music; }}	
		public AudioMixer Interface { get { return m_interface; }}	
		public AudioMixer SFX { get { return m_sfx; }}	

		/// <summary>
		/// Each snapshot getter passes its serialized field by ref, together with the matching
		/// mixer and a snapshot name, to GetDefaultSnapshot. Because of the ref, that method can
		/// write to the field as well as read it.
		/// </summary>
		public AudioMixerSnapshot SFX_On { get { return GetDefaultSnapshot (ref m_sfxOn, m_sfx, "On"); }}
		public AudioMixerSnapshot SFX_Off { get { return GetDefaultSnapshot (ref m_sfxOff, m_sfx, "Off"); }}

		public AudioMixerSnapshot Music_On { get { return GetDefaultSnapshot (ref m_musicOn, m_music, "On"); }}
		public AudioMixerSnapshot Music_Off { get { return GetDefaultSnapshot (ref m_musicOff, m_music, "Off"); }}

		public AudioMixerSnapshot Interface_On { get { return GetDefaultSnapshot (ref m_interfaceOn, m_interface, "On"); }}
		public AudioMixerSnapshot Interface_Off { get { return GetDefaultSnapshot (ref m_interfaceOff, m_interface, "Off"); }}
	}
}
