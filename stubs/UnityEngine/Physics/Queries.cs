// Stand-in for UnityEngine's Ray, RaycastHit, QueryTriggerInteraction and LayerMask (Unity can't be had here): the
// values of the stand-in's raycasts, and the project's layer names.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		internal Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		internal Vector3 origin { get; }
		internal Vector3 direction { get; }
	}

	public struct RaycastHit
	{
		internal Vector3 point { get; set; }
		internal Vector3 normal { get; set; }
		internal float distance { get; set; }
		internal Collider collider { get; set; }
	}

	public enum QueryTriggerInteraction
	{
		UseGlobal,
		Ignore,
		Collide
	}

	public struct LayerMask
	{
		// Unity's built-in layers, then the project's own from the first user layer (8): those src asks for by name
		static readonly string[] s_layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Obstacle" };

#pragma warning disable 649 // set from the data
		internal int m_mask;
#pragma warning restore 649

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_mask;
		}

		public static int NameToLayer(string layerName)
		{
			return layerName == null ? -1 : Array.IndexOf(s_layers, layerName);
		}
	}
}
