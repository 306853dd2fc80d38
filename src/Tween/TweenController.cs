/*
 * Runs float tweens from a singleton GameObject that is created when first needed. The StartTween
 * overloads fill in no completion callback and linear easing, then take a pooled Tweener or make a
 * new one and add it to the active list. One coroutine advances every active tween by
 * Time.deltaTime each frame, moves finished tweens back to the pool after the pass, and ends when
 * the list is empty; the next StartTween starts it again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Tween;

public class TweenController : MonoBehaviour
{
	#region Fields //========================================================================================================================
	private static TweenController s_instance;

	/// <summary>
	/// m_tweens holds the running tweens, m_inactiveTweens is the pool for reuse, and
	/// m_finishedTweens collects the tweens that finish during one pass.
	/// </summary>
	private List<Tweener> m_tweens = new List<Tweener>(16);
	private List<Tweener> m_inactiveTweens = new List<Tweener>(16);
	private List<Tweener> m_finishedTweens = new List<Tweener>(16);

	private bool m_updateRunning;

	#endregion

	//- Properties -----------------------------------------------------------------------------------------------------
	#region Properties //===================================================================================================================
	static TweenController Instance
	{
		get
		{
			if (s_instance == null)
			{
				GameObject go = new GameObject( "TweenController" );
				s_instance = go.AddComponent<TweenController>();
			}
			return s_instance;
		}
	}
	#endregion

	//- Methods --------------------------------------------------------------------------------------------------------
	#region Static Methods //================================================================================================================

	public static TweenID StartTween( float start, float end, float duration, UnityEngine.Events.UnityAction<float> onUpdate )
	{
		return StartTween( start, end, duration, onUpdate, null, TweenTransition.Linear );
	}

	public static TweenID StartTween( float start, float end, float duration, UnityEngine.Events.UnityAction<float> onUpdate, TweenTransition.Transition transition )
	{
		return StartTween( start, end, duration, onUpdate, null, transition );
	}

	public static TweenID StartTween( float start, float end, float duration, UnityEngine.Events.UnityAction<float> onUpdate, UnityEngine.Events.UnityAction onComplete )
	{
		return StartTween( start, end, duration, onUpdate, onComplete, TweenTransition.Linear );
	}

	public static TweenID StartTween( float start, float end, float duration, UnityEngine.Events.UnityAction<float> onUpdate, UnityEngine.Events.UnityAction onComplete, TweenTransition.Transition transition )
	{
		return Instance.InitializeTween( start, end, duration, onUpdate, onComplete, transition );
	}

	#endregion


	#region Methods //===================================================================================================================
	private TweenID InitializeTween( float start, float end, float duration, UnityEngine.Events.UnityAction<float> onUpdate, UnityEngine.Events.UnityAction onComplete, TweenTransition.Transition transition )
	{
		Tweener tweener = null;

		if( m_inactiveTweens.Count > 0 )
		{
			tweener = m_inactiveTweens[0];
			m_inactiveTweens.RemoveAt( 0 );
		}
		else
		{
			tweener = new Tweener();
		}

		tweener.Initialize( start, end, duration, onUpdate, onComplete, transition );

		m_tweens.Add( tweener );

		// StartCoroutine runs TweenLoop at once up to its first yield. That sets the flag, so a
		// second StartTween in the same frame does not start a second loop, and the new tween also
		// gets its first Update during this call.
		if( !m_updateRunning )
		{
			Instance.StartCoroutine( TweenLoop() );
		}

		return tweener.ID;
	}

	public static void CancelTween( TweenID id )
	{
		// The search goes by ID. Reuse gives a pooled Tweener a new ID, so a stale ID from a
		// finished tween matches nothing. Cancelling gives no onComplete call.
		Tweener tweener = Instance.m_tweens.Find( t => t.ID.Equals( id ) );
		if( tweener != null )
		{
			tweener.Cancel();
			Instance.m_inactiveTweens.Add( tweener );
			Instance.m_tweens.Remove( tweener );
		}
	}

	IEnumerator TweenLoop()
	{
		m_updateRunning = true;
		while( m_tweens.Count > 0 )
		{
			for( int i = 0; i < m_tweens.Count; i++ )
			{
				// Finished tweens are only collected here and removed after the pass, so removal
				// does not shift indices during the loop. Tweens started from inside callbacks are
				// appended to m_tweens and still reached in this pass.
				if( m_tweens[i].Update( Time.deltaTime ) )
				{
					m_finishedTweens.Add( m_tweens[i] );
				}
			}

			for( int i = 0; i < m_finishedTweens.Count; i++ )
			{
				m_inactiveTweens.Add( m_finishedTweens[i] );
				m_tweens.Remove( m_finishedTweens[i] );
			}
			m_finishedTweens.Clear();

			yield return null;
		}
		m_updateRunning = false;
	}

	bool FindFinishedTween(Tweener t)
	{
		return t.hasFinished;
	}
	#endregion
}
