// Stand-in for UnityEngine.Events (Unity can't be had here): UnityAction delegates and UnityEvent with listeners
// added in code and persistent calls set in data (a target object and the name of a method without parameters).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public class UnityEvent
	{
		[Serializable]
		internal class PersistentCall
		{
			public Object target;
			public string method;
		}

		internal List<PersistentCall> m_persistentCalls = new List<PersistentCall>();
		[NonSerialized]
		readonly List<UnityAction> m_listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			m_listeners.Add(call);
		}

		public void RemoveListener(UnityAction call)
		{
			m_listeners.Remove(call);
		}

		public void RemoveAllListeners()
		{
			m_listeners.Clear();
		}

		// persistent calls first, then the listeners as they were when the call began
		public void Invoke()
		{
			foreach (PersistentCall call in m_persistentCalls)
			{
				if (call.target != null)
				{
					MethodInfo m = call.target.GetType().GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
					if (m != null)
					{
						((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), call.target, m))();
					}
				}
			}
			foreach (UnityAction listener in m_listeners.ToArray())
			{
				listener();
			}
		}
	}
}
