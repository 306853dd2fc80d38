/*
 * Switches the SFX audio mixer between an on and an off snapshot as game time plays and pauses.
 * Initialize subscribes to the play and pause events, loads the mixer group asset from Resources,
 * and then starts in the off snapshot. Each switch blends over 0.25 seconds.
 */
using UnityEngine;


public class AudioManager : Manager<AudioManager>
{
	#region Fields //========================================================================================================================

	
	private Audio.MixerGroups m_mixerGroups;

	#endregion

	#region Methods //========================================================================================================================

	protected override void Initialize()
	{
		EventManager.AddListener( EventCollection.TimePlay, OnPlay );
		EventManager.AddListener( EventCollection.TimePause, OnPause );

		
		LoadAudioMixer();

		SetAudioMixerSnapshot( m_mixerGroups.SFX, m_mixerGroups.SFX_Off, 0.25f );
	}

	void LoadAudioMixer()
	{
		m_mixerGroups = Resources.Load<Audio.MixerGroups>( ResourceCollection.Misc.AudioMixer );
	}

	void SetAudioMixerSnapshot( UnityEngine.Audio.AudioMixer mixer, UnityEngine.Audio.AudioMixerSnapshot snapshot, float time )
	{
		// A single snapshot with weight 1 means the mixer moves fully to that snapshot over the
		// given time.
		mixer.TransitionToSnapshots( new UnityEngine.Audio.AudioMixerSnapshot[]{ snapshot }, new float[]{ 1 }, time );
	}

	void OnPlay()
	{
		SetAudioMixerSnapshot( m_mixerGroups.SFX, m_mixerGroups.SFX_On, 0.25f );
	}

	void OnPause()
	{
		SetAudioMixerSnapshot( m_mixerGroups.SFX, m_mixerGroups.SFX_Off, 0.25f );
	}
	
	#endregion
}
