/*
 * Plays its clip group through SoundFXPlayer when a track event fires, attached to this object if
 * the group is 3D. When an impact is given, its force picks the clip.
 */
using UnityEngine;
using Audio;

public class TriggeredAudioSource : MonoBehaviour, ITrackEvent 
{
#pragma warning disable 649

	[SerializeField] 
	private AudioClipGroup m_audioClipGroup;

	[SerializeField] 
	private float m_volume = 1f;

#pragma warning restore 649

	public void TriggerEvent(Impact impact)
	{
		if (impact != null)
		{
			SoundFXPlayer.PlayOnce (m_audioClipGroup, m_volume, m_audioClipGroup.Is3DSound ? transform : null, impact.force);
		}
		else
		{
			SoundFXPlayer.PlayOnce (m_audioClipGroup, m_volume, m_audioClipGroup.Is3DSound ? transform : null);
		}
	}
}
