// Stand-in for Rewired's Player (the Rewired plug-in can't be had here): its actions read the stand-in Input through the bindings of the registered Rewired.InputManager.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public sealed class Player
	{
		private readonly HashSet<string> m_disabledCategories = new HashSet<string>();
		private readonly ControllerHelper m_controllers;

		internal Player()
		{
			m_controllers = new ControllerHelper(this);
		}

		public ControllerHelper controllers { get { return m_controllers; } }

		// Sum of the action's axis bindings (Input.GetAxis times scale) and held keys (plus scale), clamped to -1..1.
		public float GetAxis(string actionName)
		{
			float sum = 0f;
			foreach (InputManager.Binding binding in Bindings(actionName))
			{
				if (!string.IsNullOrEmpty(binding.axis))
					sum += Input.GetAxis(binding.axis) * binding.scale;
				KeyCode key;
				if (TryKey(binding, out key) && Input.GetKey(key))
					sum += binding.scale;
			}
			return Mathf.Clamp(sum, -1f, 1f);
		}

		public bool GetButtonDown(string actionName)
		{
			foreach (InputManager.Binding binding in Bindings(actionName))
			{
				KeyCode key;
				if (TryKey(binding, out key) && Input.GetKeyDown(key))
					return true;
			}
			return false;
		}

		private IEnumerable<InputManager.Binding> Bindings(string actionName)
		{
			InputManager manager = ReInput.s_manager;
			if (manager == null || manager.m_bindings == null)
				yield break;
			foreach (InputManager.Binding binding in manager.m_bindings)
			{
				if (binding.action == actionName && !m_disabledCategories.Contains(binding.Category))
					yield return binding;
			}
		}

		private static bool TryKey(InputManager.Binding binding, out KeyCode key)
		{
			key = default(KeyCode);
			return !string.IsNullOrEmpty(binding.key) && Enum.TryParse(binding.key, out key);
		}

		public sealed class ControllerHelper
		{
			private readonly MapHelper m_maps;

			internal ControllerHelper(Player player)
			{
				m_maps = new MapHelper(player);
			}

			public MapHelper maps { get { return m_maps; } }

			public sealed class MapHelper
			{
				private readonly Player m_player;

				internal MapHelper(Player player)
				{
					m_player = player;
				}

				public void SetMapsEnabled(bool state, string categoryName)
				{
					if (state)
						m_player.m_disabledCategories.Remove(categoryName);
					else
						m_player.m_disabledCategories.Add(categoryName);
				}

				// Category ids count the categories in the order they first appear in the bindings; an unknown id has no maps.
				public void SetMapsEnabled(bool state, int categoryId)
				{
					string name = ReInput.s_manager == null ? null : ReInput.s_manager.CategoryName(categoryId);
					if (name != null)
						SetMapsEnabled(state, name);
				}
			}
		}
	}
}
