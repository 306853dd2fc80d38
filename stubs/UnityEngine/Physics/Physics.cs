// Stand-in for UnityEngine.Physics (Unity can't be had here): each fixed step moves the bodies by their velocity and
// sends the trigger and collision messages of colliders whose world boxes start, keep or stop overlapping; raycasts
// test those boxes. There is no contact response: nothing is pushed apart.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public static class Physics
	{
		internal const int DefaultRaycastLayers = ~(1 << 2);

		// overlapping pairs (lower instance id first) from the last step; the value says whether it is a trigger pair
		static Dictionary<(Collider, Collider), bool> s_pairs = new Dictionary<(Collider, Collider), bool>();

		internal static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		#region Simulation

		internal static void Step(float deltaTime)
		{
			foreach (GameObject go in World.Objects())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && !body.m_isKinematic && go.activeInHierarchy)
				{
					if (body.m_useGravity)
					{
						body.m_velocity = body.m_velocity + gravity * deltaTime;
					}
					body.transform.position = body.transform.position + body.m_velocity * deltaTime;
				}
			}

			List<Collider> colliders = LiveColliders();
			var boxes = colliders.ConvertAll(c => c.bounds);
			var bodies = colliders.ConvertAll(c => c.attachedRigidbody);
			var now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((bodies[i] != null || bodies[j] != null) && bodies[i] != bodies[j] && boxes[i].Intersects(boxes[j]))
					{
						now[a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a)] = a.m_isTrigger || b.m_isTrigger;
					}
				}
			}

			var previous = s_pairs;
			s_pairs = now;
			bool trigger;
			foreach (var pair in previous)
			{
				// a destroyed, disabled or deactivated collider ends its pairs without a message
				if ((!now.TryGetValue(pair.Key, out trigger) || trigger != pair.Value) && pair.Key.Item1.live && pair.Key.Item2.live)
				{
					SendBoth(pair.Key, pair.Value, "Exit");
				}
			}
			foreach (var pair in now)
			{
				if (!previous.TryGetValue(pair.Key, out trigger) || trigger != pair.Value)
				{
					SendBoth(pair.Key, pair.Value, "Enter");
				}
				else if (!pair.Value)
				{
					SendBoth(pair.Key, false, "Stay");
				}
			}
		}

		static void SendBoth((Collider, Collider) pair, bool trigger, string phase)
		{
			Send(pair.Item1, pair.Item2, trigger, phase);
			Send(pair.Item2, pair.Item1, trigger, phase);
		}

		// to the collider's object, and to its body's object when that is another one (a parent)
		static void Send(Collider self, Collider other, bool trigger, string phase)
		{
			object argument = trigger ? other : new Collision(self, other, phase != "Exit");
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			World.SendToObject(self.gameObject, message, argument);
			Rigidbody body = self.attachedRigidbody;
			if (body != null && body.gameObject != self.gameObject)
			{
				World.SendToObject(body.gameObject, message, argument);
			}
		}

		static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in World.Objects())
			{
				foreach (Component c in go.m_components)
				{
					if (c is Collider collider && collider.live)
					{
						list.Add(collider);
					}
				}
			}
			return list;
		}

		#endregion

		#region Queries

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
		{
			List<RaycastHit> hits = Cast(new Ray(origin, direction), maxDistance, layerMask, queryTriggerInteraction);
			hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
			return hits.Count > 0;
		}

		public static int RaycastNonAlloc(Ray ray, RaycastHit[] results)
		{
			if (results == null)
			{
				throw new ArgumentNullException(nameof(results));
			}
			List<RaycastHit> hits = Cast(ray, float.PositiveInfinity, DefaultRaycastLayers, QueryTriggerInteraction.UseGlobal);
			int count = Math.Min(hits.Count, results.Length);
			hits.CopyTo(0, results, 0, count);
			return count;
		}

		// every collider box the ray enters within maxDistance, nearest first (slab test); as in Unity, a collider that
		// holds the origin is not hit, and triggers count unless asked to be ignored
		static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction triggers)
		{
			var hits = new List<RaycastHit>();
			if (ray.direction.sqrMagnitude == 0f)
			{
				return hits;
			}
			foreach (Collider c in LiveColliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || (c.m_isTrigger && triggers == QueryTriggerInteraction.Ignore))
				{
					continue;
				}
				Bounds box = c.bounds;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = -1;
				for (int i = 0; i < 3; i++)
				{
					float o = At(ray.origin, i), d = At(ray.direction, i), lo = At(box.min, i), hi = At(box.max, i);
					if (d == 0f)
					{
						exit = o < lo || o > hi ? float.NegativeInfinity : exit;
						continue;
					}
					float near = (d > 0f ? lo : hi) - o, far = (d > 0f ? hi : lo) - o;
					if (near / d > enter)
					{
						enter = near / d;
						axis = i;
					}
					exit = Math.Min(exit, far / d);
				}
				if (axis < 0 || enter < 0f || enter > exit || enter > maxDistance)
				{
					continue;
				}
				float side = At(ray.direction, axis) > 0f ? -1f : 1f;
				var normal = new Vector3(axis == 0 ? side : 0f, axis == 1 ? side : 0f, axis == 2 ? side : 0f);
				hits.Add(new RaycastHit { point = ray.origin + ray.direction * enter, normal = normal, distance = enter, collider = c });
			}
			hits.Sort((x, y) => x.distance.CompareTo(y.distance));
			return hits;
		}

		static float At(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		#endregion
	}
}
