/*
 * Easing functions that turn progress t, expected in 0..1, into a value between start and end.
 * Each one first reshapes t and then blends linearly.
 */
using UnityEngine;

namespace Tween
{
	public static class TweenTransition
	{
		public delegate float Transition( float start, float end, float t );
		
		public static float Linear( float start, float end, float t )
		{
			return start * ( 1.0f - t ) + end * t;
		}
		
		public static float EaseIn( float start, float end, float t )
		{
			t *= t;
			return start * ( 1.0f - t ) + end * t;
		}
		
		public static float EaseOut( float start, float end, float t )
		{
			t = 1.0f - t;
			t = 1.0f - t * t;
			return start * ( 1.0f - t ) + end * t;
		}
		
		public static float EaseBoth( float start, float end, float t )
		{
			// This is smoothstep, 3t² − 2t³: t = 0.5 stays 0.5, and t = 0.25 becomes 0.15625.
			t = -2.0f * t * t * t + 3.0f * t * t;
			return start * ( 1.0f - t ) + end * t;
		}
		
		public static float Anticipate( float start, float end, float t )
		{
			float tt = t * t;
			// The reshaped t is about 1 at t = 1 (3.5556 − 2.57778 + 0.02222 = 1.00004). It dips
			// below 0 early on, about −0.13 at t = 0.3, so the value first moves away from end.
			t = ( 3.5556f * tt * t ) - ( 2.57778f * tt ) + ( 0.02222f * t );
			return start * ( 1.0f - t ) + end * t;
		}

		public static float Overshoot(float start, float end, float t)
		{
			float tt = t * t;
			// At t = 0.5 the reshaped t is about 1.19, past end, and it returns to about 1 at t =
			// 1.
			t = ( 3.5556f * tt * t ) - ( 8.0889f * tt ) + ( 5.53333f * t );
			return start * ( 1.0f - t ) + end * t;
		}

		public static float AnticipateAndEaseOut( float start, float end, float t )
		{
			t = EaseOut( 0, 1, t );
			return Anticipate( start, end, t );
		}

		public static float EaseBothDouble(float start, float end, float t)
		{
			t = EaseBoth( 0, 1, t );
			return EaseBoth( start, end, t );
		}
	}
}
