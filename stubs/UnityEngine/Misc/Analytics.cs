// Stand-in for Unity Analytics' custom events (Unity can't be had here): nothing is sent; each event is kept in a list in memory
// and printed as one line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		internal static readonly List<KeyValuePair<string, Dictionary<string, object>>> s_events = new List<KeyValuePair<string, Dictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			s_events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, eventData == null ? null : new Dictionary<string, object>(eventData)));
			Debug.Log("Analytics event " + customEventName + Text(eventData));
		}

		// " {key: value, ...}", or nothing for no data
		internal static string Text(IDictionary<string, object> data)
		{
			return data == null ? "" : " {" + string.Join(", ", data.Select(p => p.Key + ": " + p.Value)) + "}";
		}
	}
}
