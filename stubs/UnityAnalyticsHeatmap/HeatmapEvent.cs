// Stand-in for the Unity Analytics Heatmaps plug-in's HeatmapEvent (not to be had here): nothing is sent; each event is kept in a list in memory
// and printed as one line.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace UnityAnalyticsHeatmap
{
	public static class HeatmapEvent
	{
		internal struct Sent
		{
			public string eventName;
			public Vector3 position;
			public float time;
			public float rotation;
			public Dictionary<string, object> options;
		}

		internal static readonly List<Sent> s_events = new List<Sent>();

		public static void Send(string eventName, Vector3 v, float time, float rotation, Dictionary<string, object> options)
		{
			Sent e = new Sent();
			e.eventName = eventName;
			e.position = v;
			e.time = time;
			e.rotation = rotation;
			e.options = options == null ? null : new Dictionary<string, object>(options);
			s_events.Add(e);
			Debug.Log("Heatmap event " + eventName + " at " + v + ", time " + time.ToString("0.00", CultureInfo.InvariantCulture)
				+ ", rotation " + rotation.ToString("0", CultureInfo.InvariantCulture) + UnityEngine.Analytics.Analytics.Text(options));
		}
	}
}
