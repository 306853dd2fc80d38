// Stand-in for UnityEngine.Object (Unity can't be had here): names, instance ids, Unity's == null for destroyed
// objects, Instantiate as a deep copy, Destroy at the end of the frame, and the Find methods over the live world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextID;

		/// <summary>
		/// Ids here count up from 1 in creation order, so every id is positive; Unity gives objects
		/// created at run time negative ids.
		/// </summary>
		int m_instanceID = ++s_nextID;
		string m_name = "";
		internal bool m_destroyed;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		public HideFlags hideFlags { get; set; }

		internal virtual string GetName() { return m_name; }
		internal virtual void SetName(string value) { m_name = value; }

		public int GetInstanceID()
		{
			return m_instanceID;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other) || (other == null && m_destroyed);
		}

		public override int GetHashCode()
		{
			return m_instanceID;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			return (T)Cloner.Clone(original);
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
			{
				World.QueueDestroy(obj);
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (T found in World.FindActive<T>())
			{
				return found;
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return new List<T>(World.FindActive<T>()).ToArray();
		}
	}

	// Deep copy of a GameObject tree (or of an asset): components and their field values, children, with every
	// reference that points inside the copied tree remapped to the copy.
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original)
		{
			GameObject sourceRoot = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceRoot == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CreateTree(sourceRoot.transform, null, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
			{
				if (pair.Key is Component src && !(src is Transform))
				{
					CopyFields(src, pair.Value, map);
				}
			}
			root.name = sourceRoot.name + "(Clone)";
			World.AddTree(root, World.ActiveSceneHandle);
			World.Refresh(root);
			return (Object)map[original];
		}

		static GameObject CreateTree(Transform source, Transform parent, Dictionary<object, object> map)
		{
			GameObject src = source.gameObject;
			var go = new GameObject(src.name, false);
			go.layer = src.layer;
			go.m_tag = src.m_tag;
			go.m_activeSelf = src.m_activeSelf;
			map[src] = go;
			if (source is RectTransform)
			{
				go.UseRectTransform();
			}
			Transform t = go.transform;
			t.CopyLocal(source);
			map[source] = t;
			foreach (Component c in src.m_components)
			{
				if (c is Transform)
				{
					continue;
				}
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.m_gameObject = go;
				go.m_components.Add(copy);
				map[c] = copy;
			}
			if (parent != null)
			{
				t.AttachTo(parent);
			}
			foreach (Transform child in source.m_children)
			{
				CreateTree(child, t, map);
			}
			return go;
		}

		static FieldInfo[] FieldsOf(Type type)
		{
			FieldInfo[] fields;
			if (!s_fields.TryGetValue(type, out fields))
			{
				var list = new List<FieldInfo>();
				bool engineType = type.Assembly == typeof(Object).Assembly;
				for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					bool engineDeclared = t.Assembly == typeof(Object).Assembly;
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsNotSerialized || f.IsInitOnly)
						{
							continue;
						}
						// the project's own components copy what Unity serializes; the stand-in's copy their whole state
						if (engineDeclared || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						{
							list.Add(f);
						}
					}
				}
				fields = list.ToArray();
				s_fields[type] = fields;
			}
			return fields;
		}

		static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			if (source is Behaviour b)
			{
				((Behaviour)target).m_enabled = b.m_enabled;
			}
			foreach (FieldInfo f in FieldsOf(source.GetType()))
			{
				f.SetValue(target, CopyValue(f.GetValue(source), map));
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			// A null field stays null in the copy, while Unity serializes a null field of a plain
			// serializable class as a new instance of that class.
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is Delegate)
			{
				return value;
			}
			object mapped;
			if (map.TryGetValue(value, out mapped))
			{
				return mapped;
			}
			if (value is Object)
			{
				return value;
			}
			Type type = value.GetType();
			if (value is Array array)
			{
				var copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (value is IList list && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list)
				{
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			if (type.IsSerializable || type.IsValueType)
			{
				object copy = type.IsValueType ? value : type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsNotSerialized)
						{
							f.SetValue(copy, CopyValue(f.GetValue(value), map));
						}
					}
				}
				return copy;
			}
			// A value of any other type, such as a class that is not serializable, is shared by
			// the copy; Unity does not serialize such a field, so a Unity clone keeps what its own
			// initializer gives.
			return value;
		}
	}
}
