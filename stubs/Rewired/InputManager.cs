// Stand-in for Rewired's InputManager component (the Rewired plug-in can't be had here): holds the action bindings of the Input/RewiredInputManager prefab and registers them with ReInput while it lives.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public sealed class InputManager : MonoBehaviour
	{
		// One binding: in a map category, an action read from a KeyCode name (held = +scale) and/or an Input axis name (times scale).
#pragma warning disable 649
		[Serializable]
		internal sealed class Binding
		{
			public string category;
			public string action;
			public string key;
			public string axis;
			public float scale = 1f;

			internal string Category { get { return string.IsNullOrEmpty(category) ? "Default" : category; } }
		}
#pragma warning restore 649

		[SerializeField]
		internal List<Binding> m_bindings = new List<Binding>();

		internal string CategoryName(int categoryId)
		{
			List<string> names = new List<string>();
			foreach (Binding binding in m_bindings)
			{
				if (!names.Contains(binding.Category))
					names.Add(binding.Category);
			}
			return categoryId >= 0 && categoryId < names.Count ? names[categoryId] : null;
		}

		private void Awake()
		{
			ReInput.Register(this);
		}

		private void OnDestroy()
		{
			ReInput.Unregister(this);
		}
	}
}
