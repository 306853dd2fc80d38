// Stand-in for UnityEngine.Resources and TextAsset (Unity can't be had here): assets are read from the plain data files
// of the Resources folder next to the program (shared/DESIGN.md). A path names <path>.json, or <path>.txt for a
// TextAsset; where a prefab and another asset share a name, as in Unity, the other one is <path>.<kind>.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string m_text;

		public string text
		{
			get { return m_text; }
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		internal static string Root
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		internal static Object Load(string path, Type type)
		{
			string folder = Path.GetDirectoryName(Path.Combine(Root, path));
			string name = Path.GetFileName(path);
			if (!Directory.Exists(folder))
			{
				return null;
			}
			var files = new List<string>(Directory.GetFiles(folder, name + ".*"));
			files.Sort(StringComparer.Ordinal);
			foreach (string file in files)
			{
				if (Path.GetFileName(file).Split('.')[0] == name)
				{
					Object asset = LoadFile(file);
					if (type.IsInstanceOfType(asset))
					{
						return asset;
					}
				}
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			var found = new List<T>();
			string folder = Path.Combine(Root, path);
			if (Directory.Exists(folder))
			{
				var files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
				files.Sort(StringComparer.Ordinal);
				foreach (string file in files)
				{
					if (LoadFile(file) is T asset)
					{
						found.Add(asset);
					}
				}
			}
			return found.ToArray();
		}

		// assets stay loaded while something may use them, so there is nothing to free here
		public static AsyncOperation UnloadUnusedAssets()
		{
			// Unity frees the assets that nothing references here; this stub frees nothing and
			// returns an operation that is already done.
			return new AsyncOperation { isDone = true };
		}

		static Object LoadFile(string file)
		{
			Object asset;
			if (s_loaded.TryGetValue(file, out asset))
			{
				return asset;
			}
			string name = Path.GetFileName(file).Split('.')[0];
			if (file.EndsWith(".json"))
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip }))
				{
					JsonElement json = doc.RootElement;
					// a prefab is in the cache before its fields are set, so that it can name itself
					asset = DataLoader.IsPrefab(json)
						? DataLoader.BuildTrees(new List<JsonElement> { json }, file)[0]
						: DataLoader.BuildAsset(json, name, file);
				}
			}
			else
			{
				asset = new TextAsset { name = name, m_text = File.ReadAllText(file) };
			}
			s_loaded[file] = asset;
			return asset;
		}

		internal static void Clear()
		{
			s_loaded.Clear();
		}
	}
}
