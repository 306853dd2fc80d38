// Stand-in for UnityEngine.GameObject (Unity can't be had here): components, active state and the hierarchy lookups.
using System;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal Transform m_transform;
		internal bool m_activeSelf = true;
		internal int m_scene = -1;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inWorld)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (inWorld)
			{
				World.AddTree(this, World.ActiveSceneHandle);
			}
		}

		public Transform transform
		{
			get { return m_transform; }
		}

		/// <summary>
		/// Any number is kept as the layer here, while Unity accepts only 0 to 31 and logs an error
		/// for other values.
		/// </summary>
		public int layer { get; set; }
		internal string m_tag = "Untagged";

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); }
		}

		internal bool inWorld
		{
			get { return m_scene >= 0 && !m_destroyed; }
		}

		public void SetActive(bool value)
		{
			if (value != m_activeSelf)
			{
				m_activeSelf = value;
				World.Refresh(this);
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				foreach (CustomAttributeData required in t.GetCustomAttributesData())
				{
					if (required.AttributeType.Name == "RequireComponent" && required.ConstructorArguments[0].Value is Type requiredType
						&& requiredType != type && GetComponent(requiredType) == null)
					{
						AddComponent(requiredType);
					}
				}
			}
			if (type == typeof(RectTransform))
			{
				UseRectTransform();
				return m_transform;
			}
			var component = (Component)Activator.CreateInstance(type, true);
			component.m_gameObject = this;
			m_components.Add(component);
			if (inWorld)
			{
				World.Register(component);
				if (activeInHierarchy)
				{
					World.Awaken(component);
				}
			}
			return component;
		}

		// a UI object's Transform is a RectTransform, as when Unity adds a UI component
		internal void UseRectTransform()
		{
			if (m_transform is RectTransform)
			{
				return;
			}
			Transform old = m_transform;
			var rect = new RectTransform();
			rect.m_gameObject = this;
			rect.CopyLocal(old);
			rect.m_parent = old.m_parent;
			if (old.m_parent != null)
			{
				old.m_parent.m_children[old.m_parent.m_children.IndexOf(old)] = rect;
			}
			rect.m_children.AddRange(old.m_children);
			foreach (Transform child in rect.m_children)
			{
				child.m_parent = rect;
			}
			m_components[0] = rect;
			m_transform = rect;
			old.m_destroyed = true;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in m_components)
			{
				if (type.IsInstanceOfType(c) && !c.m_destroyed)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_components)
			{
				if (c is T found && !c.m_destroyed)
				{
					return found;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in m_components)
			{
				if (c is T found && !c.m_destroyed)
				{
					list.Add(found);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		/// <summary>
		/// With includeInactive false, Unity returns components only from active GameObjects, the
		/// object itself included; here the object's own components are returned even while it is
		/// inactive.
		/// </summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		// the object itself always, its children only while active unless includeInactive
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.m_transform.m_children)
			{
				if (includeInactive || child.gameObject.activeInHierarchy)
				{
					Collect(child.gameObject, includeInactive, list);
				}
			}
		}

		/// <summary>
		/// A leading slash is trimmed, and the name only has to end the text World.PathOf gives,
		/// while in Unity a leading slash limits the search to root objects.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in World.Objects())
			{
				if (go.activeInHierarchy && (go.name == name || (name.Contains("/") && World.PathOf(go.transform).EndsWith(name.TrimStart('/')))))
				{
					return go;
				}
			}
			return null;
		}
	}
}
