using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace AstralStunt.Tests
{
	// A section scene as the game loads it, Scenes/<name>.json next to the test program: a Track (its name is the best-time
	// key; the play camera looks from behind) with its start at (2,0,0) facing +x, the finish line `finish` metres ahead, and
	// where asked a solid obstacle or a lose-control trigger halfway; `more` is further children (JSON, e.g. from Ahead), and
	// playTest puts a PlayTest on the Track for the direct start. Delete removes every written scene.
	public static class TestSection
	{
		/// <summary>
		/// every scene goes into this one folder, so Delete clears the scenes of all tests at once
		/// </summary>
		public static readonly string Folder = Path.Combine(AppContext.BaseDirectory, "Scenes");

		public static string Write(string sceneName, string trackName, bool obstacle = false, bool loseControl = false, float finish = 20f,
			bool playTest = false, string more = null)
		{
			var children = new List<string>
			{
				Ahead("Start", 0f, "{\"type\": \"TrackStartPosition\"}"),
				Ahead("Finish", finish, Box(true), "{\"type\": \"TrackFinishLine\"}")
			};
			if (obstacle)
			{
				// halfway to the finish, e.g. finish 20 puts it at x 12
				children.Add(Ahead("Obstacle", finish / 2f, Box(false), "{\"type\": \"TrackObstacle\"}"));
			}
			if (loseControl)
			{
				children.Add(Ahead("LoseControl", finish / 2f, Box(true), "{\"type\": \"TrackLoseControl\"}"));
			}
			if (more != null)
			{
				children.Add(more);
			}
			// PlayTest is added as a second component of the Track only when playTest is set
			string track = "{\"type\": \"PelneviaIndustries.Track\", \"m_name\": \"" + trackName + "\", \"m_trackRotation\": 270, \"m_grounds\": [],"
				+ " \"m_terrainMaterial\": {\"type\": \"Material\"}}" + (playTest ? ", {\"type\": \"PlayTest\"}" : "");
			string path = Path.Combine(Folder, sceneName + ".json");
			// the folder is made again on each write, since Delete may have removed it
			Directory.CreateDirectory(Folder);
			File.WriteAllText(path, "{\"roots\": [{\"name\": \"Track\", \"components\": [" + track + "], \"children\": [\n"
				+ string.Join(",\n", children) + "]}]}");
			return path;
		}

		// a child of the Track `distance` metres ahead of the start, turned as the start is, with these components
		public static string Ahead(string name, float distance, params string[] components)
		{
			// invariant culture keeps a point in the JSON number even under a comma culture; e.g.
			// distance 7.5 gives "9.5"
			string x = (2f + distance).ToString(CultureInfo.InvariantCulture);
			return "{\"name\": \"" + name + "\", \"components\": [{\"type\": \"Transform\", \"localPosition\": [" + x + ", 0, 0],"
				+ " \"localRotation\": [0, 90, 0]}, " + string.Join(", ", components) + "]}";
		}

		// across the way: 20 m wide, 4 m high, 1 m deep
		public static string Box(bool trigger)
		{
			return "{\"type\": \"BoxCollider\", \"size\": [20, 4, 1], \"isTrigger\": " + (trigger ? "true" : "false") + "}";
		}

		public static void Delete()
		{
			// only if present, as Directory.Delete throws on a missing folder
			if (Directory.Exists(Folder))
			{
				// recursive, because the folder holds the scene files
				Directory.Delete(Folder, true);
			}
		}
	}
}
