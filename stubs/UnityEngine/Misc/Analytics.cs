// Stand-in for Unity Analytics' custom events (Unity can't be had here): nothing is sent; each event is kept in a list in memory.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		internal static readonly List<KeyValuePair<string, Dictionary<string, object>>> s_events = new List<KeyValuePair<string, Dictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			s_events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, eventData == null ? null : new Dictionary<string, object>(eventData)));
		}
	}
}
