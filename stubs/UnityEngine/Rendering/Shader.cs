// Stand-in for Unity's Shader statics (Unity can't be had here): property names hash to stable ids; global values are kept; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Shader
	{
		internal static readonly Dictionary<int, Vector4> s_globals = new Dictionary<int, Vector4>();

		// FNV-1a over the name's characters: the same name gives the same id in every run.
		public static int PropertyToID(string name)
		{
			uint hash = 2166136261u;
			for (int i = 0; i < name.Length; i++)
				hash = (hash ^ name[i]) * 16777619u;
			return (int)hash;
		}

		public static void SetGlobalColor(string name, Color value)
		{
			s_globals[PropertyToID(name)] = new Vector4(value.r, value.g, value.b, value.a);
		}

		public static void SetGlobalVector(int nameID, Vector4 value)
		{
			s_globals[nameID] = value;
		}
	}
}
