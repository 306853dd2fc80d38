// Part of the stand-in engine (Unity can't be had here): the live objects and the player loop that Unity's player runs
// for the game - Unity messages by reflection, Start before the first Update, coroutines, deferred destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
	static class World
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> s_messages = new Dictionary<string, MethodInfo>();

		internal static int ActiveSceneHandle = 1;
		internal static double s_time;
		static double s_fixedTime;

		#region Objects

		internal static void AddTree(GameObject go, int scene)
		{
			if (go.m_scene < 0)
			{
				s_objects.Add(go);
				foreach (Component c in go.m_components)
				{
					Register(c);
				}
			}
			go.m_scene = scene;
			foreach (Transform child in go.transform.m_children)
			{
				AddTree(child.gameObject, scene);
			}
		}

		internal static void Register(Component c)
		{
			if (c is Behaviour b)
			{
				s_behaviours.Add(b);
			}
		}

		internal static List<GameObject> Objects()
		{
			s_objects.RemoveAll(go => go.m_destroyed);
			return new List<GameObject>(s_objects);
		}

		internal static IEnumerable<T> FindActive<T>() where T : Object
		{
			foreach (GameObject go in Objects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (go is T asT)
				{
					yield return asT;
				}
				foreach (T c in go.GetComponents<T>())
				{
					yield return c;
				}
			}
		}

		internal static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		// brings every behaviour below go in line with its active and enabled state: Awake, OnEnable, OnDisable
		internal static void Refresh(GameObject go)
		{
			if (!go.inWorld)
			{
				return;
			}
			bool active = go.activeInHierarchy;
			foreach (Component c in go.m_components.ToArray())
			{
				var b = c as Behaviour;
				if (b == null || b.m_destroyed)
				{
					continue;
				}
				if (active)
				{
					Awaken(b);
				}
				else
				{
					if (b.m_onEnableCalled)
					{
						b.m_onEnableCalled = false;
						Send(b, "OnDisable");
					}
					StopCoroutines(b as MonoBehaviour, null);
				}
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				Refresh(child.gameObject);
			}
		}

		internal static void Awaken(Component c)
		{
			var b = c as Behaviour;
			if (b == null || b.m_destroyed)
			{
				return;
			}
			if (!b.m_awoken)
			{
				b.m_awoken = true;
				Send(b, "Awake");
			}
			if (b.m_enabled && !b.m_onEnableCalled && !b.m_destroyed && b.gameObject.activeInHierarchy)
			{
				b.m_onEnableCalled = true;
				Send(b, "OnEnable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.gameObject.inWorld || !b.gameObject.activeInHierarchy)
			{
				return;
			}
			if (b.m_enabled)
			{
				Awaken(b);
			}
			else if (b.m_onEnableCalled)
			{
				b.m_onEnableCalled = false;
				Send(b, "OnDisable");
			}
		}

		internal static void QueueDestroy(Object obj)
		{
			s_destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
			{
				return;
			}
			var go = obj as GameObject;
			var c = obj as Component;
			if (go != null)
			{
				var all = new List<GameObject>();
				Collect(go, all);
				foreach (GameObject g in all)
				{
					foreach (Component comp in g.m_components.ToArray())
					{
						Disable(comp);
					}
				}
				foreach (GameObject g in all)
				{
					foreach (Component comp in g.m_components.ToArray())
					{
						Kill(comp);
					}
					g.m_destroyed = true;
				}
				if (go.transform.m_parent != null)
				{
					go.transform.m_parent.m_children.Remove(go.transform);
				}
			}
			else if (c != null && !(c is Transform))
			{
				// A Transform passed here is ignored silently in this stub, unlike Unity, which
				// logs an error and keeps the Transform.
				Disable(c);
				Kill(c);
				c.gameObject.m_components.Remove(c);
			}
			else if (c == null)
			{
				obj.m_destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.m_children)
			{
				Collect(child.gameObject, all);
			}
		}

		static void Disable(Component c)
		{
			var b = c as Behaviour;
			if (b != null && b.m_onEnableCalled)
			{
				b.m_onEnableCalled = false;
				Send(b, "OnDisable");
			}
		}

		static void Kill(Component c)
		{
			var b = c as Behaviour;
			if (b != null)
			{
				StopCoroutines(b as MonoBehaviour, null);
				if (b.m_awoken && !b.m_destroyed)
				{
					Send(b, "OnDestroy");
				}
				s_behaviours.Remove(b);
			}
			c.m_destroyed = true;
		}

		// a fresh start, as when the program starts again: everything is dropped without messages
		internal static void Clear()
		{
			foreach (GameObject go in s_objects)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
				{
					c.m_destroyed = true;
				}
			}
			s_objects.Clear();
			s_behaviours.Clear();
			s_destroyQueue.Clear();
			s_coroutines.Clear();
			s_time = 0;
			s_fixedTime = 0;
			ActiveSceneHandle = 1;
		}

		#endregion

		#region Messages

		static MethodInfo FindMessage(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + parameters;
			MethodInfo found;
			if (!s_messages.TryGetValue(key, out found))
			{
				for (Type t = type; found == null && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name == name && m.GetParameters().Length == parameters && !m.IsAbstract)
						{
							found = m;
							break;
						}
					}
				}
				s_messages[key] = found;
			}
			return found;
		}

		// calls a Unity message on a component if it has one; an exception is logged, as Unity does, and the frame goes on
		internal static object Send(object c, string name, params object[] args)
		{
			MethodInfo m = FindMessage(c.GetType(), name, args.Length);
			if (m == null)
			{
				return null;
			}
			try
			{
				return m.Invoke(c, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, c as Object);
				return null;
			}
		}

		static IEnumerable<Behaviour> Running()
		{
			foreach (Behaviour b in s_behaviours.ToArray())
			{
				if (!b.m_destroyed && b.m_enabled && b.m_awoken && b.gameObject.inWorld && b.gameObject.activeInHierarchy)
				{
					yield return b;
				}
			}
		}

		static void SendAll(string name)
		{
			foreach (Behaviour b in Running())
			{
				if (b.m_started)
				{
					Send(b, name);
				}
			}
		}

		// a message with arguments to every MonoBehaviour of an object, as Unity sends physics and UI messages
		internal static void SendToObject(GameObject go, string name, params object[] args)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				if (c is MonoBehaviour && !c.m_destroyed)
				{
					Send(c, name, args);
				}
			}
		}

		internal static void SendToAll(string name)
		{
			foreach (Behaviour b in Running())
			{
				Send(b, name);
			}
		}

		#endregion

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in s_coroutines)
			{
				if (co.m_owner == (object)owner && (methodName == null || co.m_methodName == methodName))
				{
					co.m_done = true;
				}
			}
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.m_routine.MoveNext())
				{
					co.m_done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.m_done = true;
				Debug.LogException(e, co.m_owner);
				return;
			}
			co.m_waitFor = co.m_routine.Current;
			co.m_frame = Time.frameCount;
			var wait = co.m_waitFor as WaitForSeconds;
			co.m_until = wait == null ? 0 : s_time + wait.m_seconds;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_coroutines.ToArray())
			{
				if (co.m_done || co.m_owner.m_destroyed)
				{
					continue;
				}
				bool ready;
				if (co.m_waitFor is WaitForEndOfFrame)
				{
					ready = endOfFrame;
				}
				else if (endOfFrame || co.m_frame >= Time.frameCount)
				{
					ready = false;
				}
				else if (co.m_waitFor is WaitForSeconds)
				{
					ready = s_time >= co.m_until - 1e-9;
				}
				else if (co.m_waitFor is AsyncOperation op)
				{
					ready = op.isDone;
				}
				else
				{
					// Any other yielded value resumes after the next Update here. That includes
					// WaitForFixedUpdate, a nested Coroutine and a CustomYieldInstruction. Unity
					// differs: it resumes WaitForFixedUpdate after a physics step, waits for a
					// nested coroutine to finish and polls keepWaiting.
					ready = true;
				}
				if (ready)
				{
					Step(co);
				}
			}
			s_coroutines.RemoveAll(co => co.m_done || co.m_owner.m_destroyed);
		}

		#endregion

		#region Player loop

		internal static void Frame()
		{
			Time.s_frameCount++;
			Time.s_deltaTime = Host.FrameTime * Time.timeScale;
			s_time += Time.s_deltaTime;
			Input.BeginFrame();

			foreach (Behaviour b in Running())
			{
				if (!b.m_started)
				{
					b.m_started = true;
					var routine = Send(b, "Start") as IEnumerator;
					if (routine != null && b is MonoBehaviour mb)
					{
						StartCoroutine(mb, routine, "Start");
					}
				}
			}
			// Runs as many fixed steps as the elapsed time allows, with no upper limit. Unity caps
			// a frame's catch-up through Time.maximumDeltaTime.
			while (s_fixedTime + Time.fixedDeltaTime <= s_time + 1e-9)
			{
				s_fixedTime += Time.fixedDeltaTime;
				SendAll("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			SendAll("Update");
			RunCoroutines(false);
			foreach (Behaviour b in Running())
			{
				b.Animate();
			}
			SendAll("LateUpdate");
			RunCoroutines(true);

			for (int i = 0; i < s_destroyQueue.Count; i++)
			{
				DestroyNow(s_destroyQueue[i]);
			}
			s_destroyQueue.Clear();
			s_objects.RemoveAll(go => go.m_destroyed);
			Input.EndFrame();
		}

		#endregion
	}
}
