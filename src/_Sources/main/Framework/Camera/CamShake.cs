/*
 * Shakes the camera by a random offset each frame, with a size that falls linearly from the given
 * strength to zero over the duration. FollowCamera calls UpdateShake after placing the camera, so
 * each offset lands on a freshly computed position and nothing accumulates.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(FollowCamera))]
public class CamShake : MonoBehaviour 
{
	private bool m_shakeActive;

	private float m_currentStrength;
	private float m_strength;
	private float m_duration;

	public void UpdateShake()
	{
		if (m_shakeActive)
		{
			this.transform.Translate(
				Random.Range(-1f, 1f) * m_currentStrength,
				Random.Range(-1f, 1f) * m_currentStrength,
				Random.Range(-1f, 1f) * m_currentStrength
			, Space.Self);
		}
	}

	public void Shake (float strength, float duration)
	{
		m_strength = strength;
		m_duration = duration;
		StopCoroutine ("Shake");
		StartCoroutine ("Shake");
	}

	private IEnumerator Shake ()
	{
		m_shakeActive = true;

		float invDuration = 1f/m_duration;
		float progress = 0f;

		while (progress < 1.0f)
		{
			// Halfway through, a strength of 2 gives offsets of up to 1 on each axis.
			m_currentStrength = m_strength * (1f - progress);
			yield return null;
			progress += Time.deltaTime * invDuration;
		}
		m_currentStrength = 0;

		yield return null;

		m_shakeActive = false;
	}
}
