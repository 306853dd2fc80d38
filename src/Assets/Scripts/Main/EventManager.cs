/*
 * Global publish-subscribe hub that keeps one UnityEvent per EventCollection key in a lazily
 * created singleton. Managers register handlers with AddListener and fire them with TriggerEvent.
 * A per-frame counter throws once more than five triggers happen in one frame, and nested triggers
 * fired from handlers are counted too, which caps chains of events that set off more events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventManager
{
	private const int MAX_PER_FRAME = 5;

	private static EventManager s_instance;
	private Dictionary<EventCollection, UnityEvent> m_eventDictionary;

	private static EventManager Instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance = new EventManager();
			}
			return s_instance;
		}
	}

	static int s_frame = -1;
	static int s_triggeredInFrame = 0;

	private EventManager()
	{
		m_eventDictionary = new Dictionary<EventCollection, UnityEvent>();
	}

	public static void TriggerEvent( EventCollection eventName )
	{
		// A new Time.frameCount resets the count. For example, a sixth trigger in the same frame
		// throws before any lookup or invoke.
		if( s_frame < Time.frameCount )
		{
			s_triggeredInFrame = 0;
			s_frame = Time.frameCount;
		}

		s_triggeredInFrame++;

		if( s_triggeredInFrame > MAX_PER_FRAME )
		{
			throw new StackOverflowException( "Too many events triggered this frame - all further events will be skipped!\nWanted to trigger: " + eventName );
		}

		UnityEvent thisEvent;

		if( Instance.m_eventDictionary.TryGetValue( eventName, out thisEvent ) )
		{
			thisEvent.Invoke();
		}
		else
		{
			// Triggering a key that never had a listener added, or one emptied by Clear, only logs
			// a warning.
			Console.LogWarning( "No event with name: " + eventName, ConsoleCategory.Events );
		}
	}

	public static void AddListener( EventCollection eventName, UnityAction listener )
	{
		UnityEvent thisEvent;
		if( Instance.m_eventDictionary.TryGetValue( eventName, out thisEvent ) )
		{
			// Removing the handler first keeps it from being registered twice for the same event.
			thisEvent.RemoveListener( listener );
			thisEvent.AddListener( listener );
		}
		else
		{
			thisEvent = new UnityEvent();
			thisEvent.AddListener( listener );
			Instance.m_eventDictionary.Add( eventName, thisEvent );
		}
	}

	public static void RemoveListener( EventCollection eventName, UnityAction listener )
	{
		UnityEvent thisEvent;
		if( Instance.m_eventDictionary.TryGetValue( eventName, out thisEvent ) )
		{
			thisEvent.RemoveListener( listener );
		}
	}

	/// <summary>
	/// Removes all Listeners from ALL Events. Use Carefully!!
	/// </summary>
	public static void Clear()
	{
		foreach( var e in Instance.m_eventDictionary )
		{
			e.Value.RemoveAllListeners();
		}
		Instance.m_eventDictionary.Clear();
	}
}
