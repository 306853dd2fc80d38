/*
 * One float animation. Initialize stores the endpoints, callbacks and easing and assigns a fresh
 * ID. Each Update advances progress by dT divided by duration and reports the eased value; once
 * progress reaches 1 it reports end exactly, calls onComplete, and returns true. Objects are
 * pooled and reused, so Initialize resets every piece of state.
 */
using UnityEngine;

namespace Tween
{
	public class Tweener
	{
		private UnityEngine.Events.UnityAction<float> m_updateListener;
		private UnityEngine.Events.UnityAction m_completeListener;
		private TweenTransition.Transition m_transition;

		private float m_start;
		private float m_end;
		private float m_progress;
		private float m_invDuration;
		private bool m_increasing;

		private static int s_lastID;
		private TweenID m_id;
		public TweenID ID
		{
			get { return m_id; }
		}

		private void GenerateID()
		{
			// The counter is static and shared by all tweeners, so every Initialize, including one
			// on a reused object, gets a new ID.
			m_id.internalID = ++s_lastID;
		}

		public bool hasFinished { get; private set; }

		public void Initialize( float start, float end, float duration, UnityEngine.Events.UnityAction<float> onUpdate, UnityEngine.Events.UnityAction onComplete, TweenTransition.Transition transition )
		{
			m_updateListener = onUpdate;
			m_completeListener = onComplete;
			m_transition = transition;

			m_increasing = start < end;

			m_progress = 0;
			m_start = start;
			m_end = end;
			// A duration of 0 makes this infinite, so the first Update finishes the tween.
			m_invDuration = 1 / duration;

			hasFinished = false;

			GenerateID();
		}

		public void Cancel()
		{
			hasFinished = true;
		}
		

		// return true if the tween has finished
		public bool Update( float dT )
		{
			// Equal endpoints finish on the first Update.
			if( m_start == m_end )
			{
				m_progress = 1;
			}
			m_progress += dT * m_invDuration;

			if( m_progress < 1 )
			{
				float value = m_transition( m_start, m_end, m_progress );
				m_updateListener( value );
			}
			else
			{
				m_updateListener( m_end );
				if( m_completeListener != null )
				{
					m_completeListener();
				}

				hasFinished = true;
			}

			return hasFinished;
		}
	}
}
