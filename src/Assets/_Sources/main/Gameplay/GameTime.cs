/*
 * Gives the game its own time scale, which fades between paused and playing over several frames
 * instead of jumping, plus a real-time stopwatch and delayed callbacks. A hidden singleton is
 * created on first static access. Play and Pause start the FadeTime coroutine, which steps
 * m_timeScale frame by frame and fires the pause or play event. deltaTime and fixedDeltaTime
 * multiply Unity's values by that scale, so only callers that use them are slowed or paused. The
 * stopwatch shares state with FadeTime: pausing freezes the elapsed time, and resuming shifts the
 * start so paused time is not counted.
 */
using UnityEngine;
using System.Collections;
using System;

public class GameTime : MonoBehaviour 
{
#pragma warning disable 649
	
	[SerializeField] private float m_playPauseTransitionTime = 0.25f;

#pragma warning restore 649

	private static GameTime s_instance;

	/// <summary>
	/// Starts at 0, so TimeScale and both delta times stay zero until Play has run.
	/// </summary>
	private float m_timeScale;								// 0 = paused, >0 & <1 = slowed, 1 = default
	private bool m_playing;

	private bool m_playFullSpeed;
	/// <summary>
	/// Only refreshed while fully playing, so FadeTime sizes its step count from recent frame times
	/// and not from frames taken during a fade.
	/// </summary>
	private float m_customSmoothDT = 0.02f;						// custom smoothed delta time

	// TIME TRACK (real time)
	private float m_trackTimeStart;
	private float m_trackTimePrepause;
	private bool m_timeTrackingActive;
	private bool m_timeTrackingReset;

// INIT ======================================================================================================

	private static GameTime Instance
	{
		get 
		{
			if (s_instance == null)
			{
				GameObject gameTimeObj = new GameObject("GameTime");
				s_instance = gameTimeObj.AddComponent<GameTime>();
			}
			return s_instance;
		}
	}

// INTERFACE ==================================================================================================

	public static float TimeScale
	{
		get { return Instance.m_timeScale; }
 	}

	public static float deltaTime
	{
		get { return Time.deltaTime * TimeScale; }
	}

	public static float fixedDeltaTime
	{
		get { return Time.fixedDeltaTime * TimeScale; }
	}

	public static bool playing
	{
		get { return Instance.m_playing; }
	}	

	public static float trackTime
	{
		get 
		{ 
			if (Instance.m_timeTrackingReset) {return 0f;}

			// A positive frozen value wins, so while paused or stopped the reading stays fixed.
			// After a resume FadeTime sets it back to 0 and live time is used again.
			if (Instance.m_trackTimePrepause > 0f)
			{
				return Instance.m_trackTimePrepause;
			}
			else 
			{
				return Time.time - Instance.m_trackTimeStart; 
			}
		}
 	}

	public static void Play ()
	{
		Instance.ChangeMode(true);
	}

	public static void Pause ()
	{
		Instance.ChangeMode(false);
	}

	public static void TimeTrackingStart()
	{
		Instance.m_trackTimeStart = Time.time;

		Instance.m_timeTrackingActive = true;
		Instance.m_timeTrackingReset = false;
		Instance.m_trackTimePrepause = 0f;
	}

	public static void TimeTrackingStop()
	{
		Instance.m_timeTrackingActive = false;
		// Freezes the elapsed time, which trackTime returns until the next TimeTrackingStart.
		Instance.m_trackTimePrepause = Time.time - Instance.m_trackTimeStart;
	}

	public static void ResetTimeTracking()
	{
		Instance.m_timeTrackingReset = true;
	}

// UPDATE ======================================================================================================

	void Update ()
	{
		if (m_playFullSpeed)
		{
			// A lerp factor of 0.5 averages the old and new values, e.g. 0.02 and 0.04 give 0.03.
			m_customSmoothDT = Mathf.Lerp(m_customSmoothDT, Time.deltaTime, 0.5f);
		}
	}

// PRIVATE METHODS =============================================================================================

	void ChangeMode (bool play)
	{
		// Play while already playing, or Pause while paused, does nothing. A switch in the middle
		// of a fade stops the running fade and starts the opposite one from the current scale.
		if (m_playing != play)
		{
			m_playing = play;
			StopCoroutine ("FadeTime");
			StartCoroutine ("FadeTime", play);
		}
	}

	private IEnumerator FadeTime (bool play)
	{
		if (!play)
		{
			EventManager.TriggerEvent(EventCollection.TimePause);

			if (m_timeTrackingActive)
			{
				m_trackTimePrepause = Time.time - m_trackTimeStart;
			}
		}

		m_playFullSpeed = false;

		float timeScale = m_timeScale;
		float target = play ? 1f : 0.000001f;
		float clampedDeltaTime = Mathf.Clamp(m_customSmoothDT, 0.005f, 0.05f);
		// With 0.25 s and a smoothed frame time of 0.02 s, steps = ceil(12.5) = 13, so a fade from
		// 0 to 1 moves about 0.0769 per frame.
		float steps = Mathf.Ceil(m_playPauseTransitionTime / clampedDeltaTime);
		float stepWidth = (target - timeScale) / steps;

		for (int i = 0; i < steps; i++)
		{		
			timeScale += stepWidth;
			// The linear value is reshaped. Fading in takes its fourth root, so the first step
			// already gives about 0.527. Fading out squares it, so the first step down from 1
			// gives about 0.852.
			m_timeScale = play ? Mathf.Pow(timeScale, 1f/4f) : timeScale * timeScale;
			yield return null;					// wait for next update cycle
		}
		m_timeScale = target;

		// wait one update
		if (play)
		{
			// Play holds full scale for one more frame before it turns smoothing back on, fires
			// TimePlay and resumes the stopwatch.
			yield return null;

			m_playFullSpeed = true;
			EventManager.TriggerEvent(EventCollection.TimePlay);

			if (m_timeTrackingActive)
			{
				// Moving the start forward by the frozen amount keeps paused time out of
				// trackTime.
				m_trackTimeStart = Time.time - m_trackTimePrepause;
				m_trackTimePrepause = 0f;
			}
		}

		yield break;
	}

	// delayed custom function invocation --------------------------------------------------

	public static void CallDelayed(Action action, float delay)
	{
		Instance.StartCoroutine(Instance.DelayedCall(action, delay, 0));
	}	

	public static void CallDelayed(Action action, int delayFrames)
	{
		Instance.StartCoroutine(Instance.DelayedCall(action, 0f, delayFrames));
	}

	private IEnumerator DelayedCall(Action action, float seconds, int frames)
	{

		// A frame count of 0 selects the wait in seconds, so the frame overload with 0 frames
		// waits WaitForSeconds(0). That wait counts Unity's scaled time, not this class's
		// TimeScale.
		if (frames == 0)
		{
			yield return new WaitForSeconds(seconds);
		}
		else
		{
			for (int i = 0; i < frames; i++)
			{
				yield return null;
			}
		}
		
		if(action != null) action();

		yield break;
	}
}
