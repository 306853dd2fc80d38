// Part of the stand-in engine (Unity can't be had here): the host's touch on the UI as Unity's input module and
// ExecuteEvents deliver it (pointer down/up/click, drag, submit to an active GameObject named by the host) and the texts shown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace StandIn
{
	public static partial class Host
	{
		// by the object named: the object that took its pointer down, until the pointer up
		static readonly Dictionary<GameObject, GameObject> s_pressed = new Dictionary<GameObject, GameObject>();
		// by the object named: the drag handler of a touch that Drag left down, with the touch's event data
		static readonly Dictionary<GameObject, KeyValuePair<GameObject, PointerEventData>> s_dragged = new Dictionary<GameObject, KeyValuePair<GameObject, PointerEventData>>();

		#region Delivery

		// the start of a touch on a reachable object: the pointer down, and the object that took the press (the down's
		// handler, or the click handler where nothing took the down)
		static GameObject Touch(GameObject go, PointerEventData data, out GameObject down)
		{
			down = ExecuteHierarchy<IPointerDownHandler>(go, h => h.OnPointerDown(data));
			return down ?? HandlerOf<IPointerClickHandler>(go);
		}

		public static bool PointerDown(string name)
		{
			GameObject go = FindUI(name);
			if (!Reachable(go))
			{
				return false;
			}
			GameObject down;
			s_dragged.Remove(go);
			s_pressed[go] = Touch(go, Pointer(go), out down);
			return down != null;
		}

		// the release goes to the object that took the press, as in Unity, even if raycasts no longer reach it, and ends a
		// drag that Drag began
		public static bool PointerUp(string name)
		{
			GameObject go = FindUI(name);
			GameObject pressed;
			if (go != null && s_pressed.TryGetValue(go, out pressed))
			{
				s_pressed.Remove(go);
				KeyValuePair<GameObject, PointerEventData> drag;
				bool dragging = s_dragged.Remove(go, out drag);
				PointerEventData data = dragging ? drag.Value : Pointer(go);
				bool released = pressed != null && Execute<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
				return (dragging && Execute<IEndDragHandler>(drag.Key, h => h.OnEndDrag(data))) || released;
			}
			if (!Reachable(go))
			{
				return false;
			}
			PointerEventData up = Pointer(go);
			return ExecuteHierarchy<IPointerUpHandler>(go, h => h.OnPointerUp(up)) != null;
		}

		// a tap: down, up on the object that took the down, and a click if that is the click handler there
		public static bool Press(string name)
		{
			GameObject go = FindUI(name);
			if (!Reachable(go))
			{
				return false;
			}
			s_pressed.Remove(go);
			s_dragged.Remove(go);
			PointerEventData data = Pointer(go);
			GameObject down;
			GameObject press = Touch(go, data, out down);
			bool up = press != null && Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
			bool click = press != null && press == HandlerOf<IPointerClickHandler>(go) && Execute<IPointerClickHandler>(press, h => h.OnPointerClick(data));
			return down != null || up || click;
		}

		// a touch that moves by delta and stays down: down, initialize-potential-drag, begin drag, drag (Unity's order), or
		// a drag of the touch a Drag on that object left down; the drag events go to the drag handler found from the object;
		// PointerUp(name) releases the touch
		public static bool Drag(string name, Vector2 delta)
		{
			GameObject go = FindUI(name);
			KeyValuePair<GameObject, PointerEventData> held;
			if (go != null && s_dragged.TryGetValue(go, out held))
			{
				Move(held.Value, delta);
				return Execute<IDragHandler>(held.Key, h => h.OnDrag(held.Value));
			}
			if (!Reachable(go))
			{
				return false;
			}
			PointerEventData data = Pointer(go);
			GameObject down;
			GameObject press = Touch(go, data, out down);
			GameObject drag = HandlerOf<IDragHandler>(go);
			bool delivered = down != null;
			if (drag != null)
			{
				delivered |= Execute<IInitializePotentialDragHandler>(drag, h => h.OnInitializePotentialDrag(data));
				Move(data, delta);
				// a press on another object than the dragged one is released when the drag begins
				if (press != null && press != drag)
				{
					delivered |= Execute<IPointerUpHandler>(press, h => h.OnPointerUp(data));
					press = null;
				}
				delivered |= Execute<IBeginDragHandler>(drag, h => h.OnBeginDrag(data));
				delivered |= Execute<IDragHandler>(drag, h => h.OnDrag(data));
				s_dragged[go] = new KeyValuePair<GameObject, PointerEventData>(drag, data);
			}
			s_pressed[go] = press;
			return delivered;
		}

		static void Move(PointerEventData data, Vector2 delta)
		{
			data.position = data.position + delta;
			data.delta = delta;
			Input.mousePosition = new Vector3(data.position.x, data.position.y, 0f);
		}

		public static bool Submit(string name)
		{
			GameObject go = FindUI(name);
			if (!Reachable(go))
			{
				return false;
			}
			var data = new BaseEventData();
			return ExecuteHierarchy<ISubmitHandler>(go, h => h.OnSubmit(data)) != null;
		}

		// the active in-world object of that name (or the end of its path, "Row/Next"; "Name[1]" the second of that name),
		// one under a canvas first
		static GameObject FindUI(string name)
		{
			int index = 0;
			int bracket = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
			if (bracket > 0 && int.TryParse(name.Substring(bracket + 1, name.Length - bracket - 2), out index))
			{
				name = name.Substring(0, bracket);
			}
			var found = new List<GameObject>();
			foreach (GameObject go in World.Objects())
			{
				if ((go.name == name || World.PathOf(go.transform).EndsWith("/" + name)) && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			// a stable order: the objects under a canvas first, each group in hierarchy order
			found = found.FindAll(go => Canvas.Of(go.transform) != null).Concat(found.FindAll(go => Canvas.Of(go.transform) == null)).ToList();
			return index < found.Count ? found[index] : null;
		}

		// Unity's raycaster skips what an enabled CanvasGroup on it or above it keeps from blocking raycasts
		static bool Reachable(GameObject go)
		{
			if (go == null)
			{
				return false;
			}
			for (Transform t = go.transform; t != null; t = t.m_parent)
			{
				var group = t.gameObject.GetComponent<CanvasGroup>();
				if (group != null && group.enabled && !group.blocksRaycasts)
				{
					return false;
				}
			}
			return true;
		}

		// the pointer at the middle of the object on screen, also as the mouse position
		static PointerEventData Pointer(GameObject go)
		{
			Rect r = ScreenRect(go.transform);
			var data = new PointerEventData { position = r.center };
			Input.mousePosition = new Vector3(data.position.x, data.position.y, 0f);
			return data;
		}

		static bool ShouldSend(Component c)
		{
			var b = c as Behaviour;
			return !c.m_destroyed && (b == null || (b.enabled && b.gameObject.activeInHierarchy));
		}

		// the event to every component of go that handles it; an exception is logged, as Unity does
		static bool Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			bool handled = false;
			foreach (Component c in go.m_components.ToArray())
			{
				var handler = c as T;
				if (handler != null && ShouldSend(c))
				{
					handled = true;
					try
					{
						call(handler);
					}
					catch (Exception e)
					{
						Debug.LogException(e, c);
					}
				}
			}
			return handled;
		}

		static GameObject HandlerOf<T>(GameObject go) where T : class, IEventSystemHandler
		{
			for (Transform t = go.transform; t != null; t = t.m_parent)
			{
				foreach (Component c in t.gameObject.m_components)
				{
					if (c is T && ShouldSend(c))
					{
						return t.gameObject;
					}
				}
			}
			return null;
		}

		// to the object or its nearest parent with a handler; the object that handled it, or null
		static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			GameObject target = HandlerOf<T>(go);
			return target != null && Execute(target, call) ? target : null;
		}

		#endregion

		#region Screen

		// the object's rectangle in screen pixels: a root canvas is the screen; below it anchors, sizeDelta, pivot and
		// anchoredPosition as RectTransform lays them out (scale and rotation left out); a plain Transform takes its parent's
		internal static Rect ScreenRect(Transform t)
		{
			var screen = new Rect(0f, 0f, Screen.width, Screen.height);
			var rect = t as RectTransform;
			if (rect == null)
			{
				return t.m_parent == null ? screen : ScreenRect(t.m_parent);
			}
			var canvas = t.gameObject.GetComponent<Canvas>();
			if (canvas != null && canvas.enabled && canvas.isRootCanvas)
			{
				return screen;
			}
			Rect parent = t.m_parent is RectTransform ? ScreenRect(t.m_parent) : screen;
			float width = parent.width * (rect.m_anchorMax.x - rect.m_anchorMin.x) + rect.m_sizeDelta.x;
			float height = parent.height * (rect.m_anchorMax.y - rect.m_anchorMin.y) + rect.m_sizeDelta.y;
			float pivotX = parent.x + parent.width * (rect.m_anchorMin.x + (rect.m_anchorMax.x - rect.m_anchorMin.x) * rect.m_pivot.x) + rect.m_anchoredPosition.x;
			float pivotY = parent.y + parent.height * (rect.m_anchorMin.y + (rect.m_anchorMax.y - rect.m_anchorMin.y) * rect.m_pivot.y) + rect.m_anchoredPosition.y;
			return new Rect(pivotX - rect.m_pivot.x * width, pivotY - rect.m_pivot.y * height, width, height);
		}

		// "<path>: <text>" (the path below the root canvas) for each active object under an enabled canvas whose enabled Text shows something (not empty,
		// not faded out by its colour or the CanvasGroups above it), in hierarchy order
		public static List<string> ScreenTexts()
		{
			var lines = new List<string>();
			foreach (GameObject go in World.Objects())
			{
				if (go.transform.m_parent == null)
				{
					CollectTexts(go, "", false, 1f, lines);
				}
			}
			return lines;
		}

		static void CollectTexts(GameObject go, string path, bool underCanvas, float alpha, List<string> lines)
		{
			if (!go.activeSelf)
			{
				return;
			}
			string childPath = underCanvas ? path + go.name + "/" : "";
			var canvas = go.GetComponent<Canvas>();
			underCanvas |= canvas != null && canvas.enabled;
			var group = go.GetComponent<CanvasGroup>();
			if (group != null && group.enabled)
			{
				alpha *= group.alpha;
			}
			var text = go.GetComponent<Text>();
			if (underCanvas && text != null && text.enabled && text.text.Trim().Length > 0 && alpha * text.color.a > 0f)
			{
				lines.Add(path + go.name + ": " + text.text);
			}
			foreach (Transform child in go.transform.m_children.ToArray())
			{
				CollectTexts(child.gameObject, childPath, underCanvas, alpha, lines);
			}
		}

		#endregion
	}
}
