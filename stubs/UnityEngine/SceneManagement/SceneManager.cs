// Stand-in for UnityEngine.SceneManagement (Unity can't be had here): the boot scene, and scenes loaded from
// Scenes/<name>.json next to the program ({"roots": [...]}, in the form of a prefab), numbered in name order from 1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Unity's enum also has Single (0), which closes the loaded scenes before loading; this stub
	/// has only Additive.
	/// </summary>
	public enum LoadSceneMode
	{
		Additive = 1
	}

	public struct Scene
	{
		internal int m_handle;

		SceneManager.Loaded Info
		{
			get
			{
				int handle = m_handle;
				return SceneManager.s_scenes.Find(s => s.m_handle == handle && handle != 0);
			}
		}

		public string name
		{
			get { return Info?.m_name; }
		}

		public int buildIndex
		{
			get { return Info == null ? -1 : Info.m_buildIndex; }
		}

		public bool isLoaded
		{
			get { return Info != null && Info.m_loaded; }
		}

		public GameObject[] GetRootGameObjects()
		{
			if (Info == null)
			{
				throw new ArgumentException("The scene is invalid.");
			}
			var roots = new List<GameObject>();
			foreach (GameObject go in World.Objects())
			{
				if (go.m_scene == m_handle && go.transform.parent == null)
				{
					roots.Add(go);
				}
			}
			return roots.ToArray();
		}
	}

	public static class SceneManager
	{
		internal class Loaded
		{
			internal int m_handle;
			internal string m_name;
			internal int m_buildIndex;
			internal bool m_loaded = true;
		}

		internal static readonly List<Loaded> s_scenes = new List<Loaded> { new Loaded { m_handle = 1, m_name = "Boot" } };

		static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Scenes"); }
		}

		/// <summary>
		/// Unity loads the scene over later frames and reports progress; this stub builds the whole
		/// scene within the call, and the mode argument is never read.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			string file = Path.Combine(Folder, sceneName + ".json");
			if (!File.Exists(file))
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
				return null;
			}
			var names = new List<string>(Directory.GetFiles(Folder, "*.json"));
			names.Sort(StringComparer.Ordinal);
			var scene = new Loaded { m_handle = s_scenes[s_scenes.Count - 1].m_handle + 1, m_name = sceneName, m_buildIndex = names.IndexOf(file) + 1 };
			s_scenes.Add(scene);
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				var roots = new List<JsonElement>(doc.RootElement.GetProperty("roots").EnumerateArray());
				foreach (GameObject root in DataLoader.BuildTrees(roots, file))
				{
					World.AddTree(root, scene.m_handle);
					World.Refresh(root);
				}
			}
			return new AsyncOperation { isDone = true };
		}

		public static Scene GetSceneByName(string name)
		{
			Loaded found = s_scenes.Find(s => s.m_loaded && s.m_name == name);
			return new Scene { m_handle = found == null ? 0 : found.m_handle };
		}

		public static Scene GetActiveScene()
		{
			return new Scene { m_handle = World.ActiveSceneHandle };
		}

		public static bool UnloadScene(int sceneBuildIndex)
		{
			Loaded found = s_scenes.Find(s => s.m_loaded && s.m_buildIndex == sceneBuildIndex);
			if (found == null)
			{
				return false;
			}
			found.m_loaded = false;
			foreach (GameObject root in new Scene { m_handle = found.m_handle }.GetRootGameObjects())
			{
				Object.Destroy(root);
			}
			return true;
		}

		internal static void Clear()
		{
			s_scenes.RemoveRange(1, s_scenes.Count - 1);
		}
	}
}
