// Stand-in for Unity's Animator and AnimatorCullingMode (Unity can't be had here): runs the state machine of its controller
// (AnimatorController.cs) once a frame - triggers, transitions with a duration, the StateMachineBehaviour messages in
// Unity's order - and keeps the float parameters that are set. No clip is played.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	/// <summary>
	/// Only AlwaysAnimate is defined here, while Unity's enum also has modes that cull animation.
	/// </summary>
	public enum AnimatorCullingMode
	{
		AlwaysAnimate = 0
	}

	public class Animator : Behaviour
	{
		#region Data

		static readonly List<Node> s_noNodes = new List<Node>();

		RuntimeAnimatorController m_controller;
		List<int> m_triggers = new List<int>();
		List<int> m_floatIds = new List<int>();
		List<float> m_floats = new List<float>();
		string m_stateName;
		// the running graph: one behaviour instance per state and state machine, never shared with a copy
		[NonSerialized] List<Node> m_nodes;
		[NonSerialized] List<Link> m_links;
		[NonSerialized] List<int> m_parameters;
		[NonSerialized] Node m_current;
		[NonSerialized] Node m_next;
		[NonSerialized] Node m_jump;
		[NonSerialized] float m_elapsed;
		[NonSerialized] float m_duration;
		[NonSerialized] int m_transitionHash;

		sealed class Node
		{
			internal string m_name;
			internal Node m_parent;
			internal Node m_default;
			internal bool m_machine;
			internal int m_pathHash;
			internal AnimatorStateInfo m_info;
			internal readonly List<StateMachineBehaviour> m_behaviours = new List<StateMachineBehaviour>();

			internal bool Contains(Node n)
			{
				for (; n != null; n = n.m_parent)
				{
					if (n == this)
					{
						return true;
					}
				}
				return false;
			}
		}

		sealed class Link
		{
			internal Node m_from;
			internal Node m_to;
			internal bool m_hasTrigger;
			internal int m_trigger;
			internal float m_duration;
		}

		#endregion

		#region Members the game calls

		public static int StringToHash(string name)
		{
			// FNV-1a, 32 bit
			uint hash = 2166136261;
			foreach (char c in name)
			{
				hash = (hash ^ c) * 16777619;
			}
			return (int)hash;
		}

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_controller; }
			set
			{
				if ((object)value != m_controller)
				{
					m_controller = value;
					m_nodes = null;
					Restart();
				}
			}
		}

		/// <summary>
		/// The mode is only stored here and Animate never reads it, so nothing is culled, unlike
		/// Unity, where the other modes reduce or stop updates for unseen objects.
		/// </summary>
		public AnimatorCullingMode cullingMode { get; set; }

		public void SetTrigger(int id)
		{
			if (IsParameter(id) && !m_triggers.Contains(id))
			{
				m_triggers.Add(id);
			}
		}

		public void ResetTrigger(int id)
		{
			if (IsParameter(id))
			{
				m_triggers.Remove(id);
			}
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(StringToHash(name), value);
		}

		/// <summary>
		/// Any id is stored here without a check against the controller's parameters and without a
		/// warning, unlike Unity, which warns about a parameter the controller lacks; a stored
		/// float never affects a transition, since a Link has no float condition.
		/// </summary>
		public void SetFloat(int id, float value)
		{
			int i = m_floatIds.IndexOf(id);
			if (i < 0)
			{
				m_floatIds.Add(id);
				m_floats.Add(value);
			}
			else
			{
				m_floats[i] = value;
			}
		}

		// the named state of the controller is entered at the next update; a name the controller lacks is only kept
		public void Play(string stateName)
		{
			m_stateName = stateName;
			m_jump = Graph().Find(n => n.m_parent != null && n.m_name == stateName);
		}

		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			var found = new List<T>();
			foreach (Node n in Graph())
			{
				foreach (StateMachineBehaviour b in n.m_behaviours)
				{
					if (b is T t)
					{
						found.Add(t);
					}
				}
			}
			return found.ToArray();
		}

		public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
		{
			return new AnimatorTransitionInfo { m_nameHash = layerIndex == 0 ? m_transitionHash : 0 };
		}

		#endregion

		#region Stand-in

		internal string currentState
		{
			get { return m_stateName; }
		}

		internal bool inTransition
		{
			get { return m_next != null; }
		}

		internal float GetFloat(int id)
		{
			int i = m_floatIds.IndexOf(id);
			return i < 0 ? 0f : m_floats[i];
		}

		// as in Unity, a disabled Animator forgets its state and parameters and starts again from the default state
		void OnDisable()
		{
			Restart();
			m_triggers.Clear();
			m_floatIds.Clear();
			m_floats.Clear();
		}

		void Restart()
		{
			m_current = m_next = m_jump = null;
			m_transitionHash = 0;
			m_stateName = null;
		}

		bool IsParameter(int id)
		{
			if (m_controller == null)
			{
				Debug.LogWarning("Animator is not playing an AnimatorController");
				return false;
			}
			Graph();
			if (m_parameters.Contains(id))
			{
				return true;
			}
			Debug.LogWarning("Parameter 'Hash " + id + "' does not exist.");
			return false;
		}

		List<Node> Graph()
		{
			if (m_nodes == null && m_controller != null)
			{
				Build();
			}
			return m_nodes ?? s_noNodes;
		}

		void Build()
		{
			m_nodes = new List<Node>();
			m_links = new List<Link>();
			m_parameters = new List<int>();
			var data = m_controller as AnimatorController;
			if (data == null)
			{
				return;
			}
			foreach (string p in data.parameters)
			{
				m_parameters.Add(StringToHash(p));
			}
			var root = new Node { m_machine = true };
			m_nodes.Add(root);
			AddMachine(root, "Base Layer", data.defaultState, data.states, data.stateMachines);
			foreach (AnimatorController.Transition t in data.transitions)
			{
				Node from = m_nodes.Find(n => n.m_parent != null && n.m_name == t.from);
				Node to = m_nodes.Find(n => n.m_parent != null && n.m_name == t.to);
				if (from == null || to == null)
				{
					Debug.LogError("Animator controller '" + m_controller.name + "': no state '" + (from == null ? t.from : t.to) + "'");
					continue;
				}
				bool hasTrigger = !string.IsNullOrEmpty(t.trigger);
				m_links.Add(new Link { m_from = from, m_to = to, m_hasTrigger = hasTrigger, m_trigger = hasTrigger ? StringToHash(t.trigger) : 0, m_duration = t.duration });
			}
		}

		void AddMachine(Node machine, string path, string defaultState, List<AnimatorController.State> states, List<AnimatorController.StateMachine> machines)
		{
			foreach (AnimatorController.State s in states)
			{
				AddNode(machine, path, s);
			}
			foreach (AnimatorController.StateMachine m in machines)
			{
				Node n = AddNode(machine, path, m);
				n.m_machine = true;
				AddMachine(n, path + "." + m.name, m.defaultState, m.states, m.stateMachines);
			}
			machine.m_default = m_nodes.Find(n => n.m_parent == machine && n.m_name == defaultState);
			if (machine.m_default == null)
			{
				Debug.LogError("Animator controller '" + m_controller.name + "': " + path + " has no default state '" + defaultState + "'");
			}
		}

		Node AddNode(Node parent, string path, AnimatorController.State state)
		{
			var n = new Node { m_name = state.name, m_parent = parent, m_pathHash = StringToHash(path + "." + state.name) };
			n.m_info.m_shortNameHash = StringToHash(state.name);
			n.m_info.m_fullPathHash = n.m_pathHash;
			foreach (string type in state.behaviours)
			{
				try
				{
					n.m_behaviours.Add((StateMachineBehaviour)Activator.CreateInstance(DataLoader.FindType(type), true));
				}
				catch (Exception e)
				{
					Debug.LogException(e, this);
				}
			}
			m_nodes.Add(n);
			return n;
		}

		#endregion

		#region Update

		// once a frame, after the scripts' Update (World.Frame); callbacks follow Unity's order: the current state's
		// OnStateUpdate, then a new transition's OnStateMachineEnter and destination OnStateEnter; the source's OnStateExit
		// and the OnStateMachineExit of the machines left when the transition ends
		internal override void Animate()
		{
			if (Graph().Count == 0)
			{
				return;
			}
			bool entered = false;
			if (m_current == null || m_jump != null)
			{
				Node target = m_jump ?? m_nodes[0];
				Node state = Leaf(target);
				m_jump = null;
				if (state == null)
				{
					return;
				}
				Node left = m_current, leaving = m_next;
				m_current = state;
				m_next = null;
				m_transitionHash = 0;
				if (left != null)
				{
					Each(left, b => b.OnStateExit(this, left.m_info, 0));
				}
				if (leaving != null)
				{
					Each(leaving, b => b.OnStateExit(this, leaving.m_info, 0));
				}
				m_stateName = state.m_name;
				EnterMachines(target);
				Each(state, b => b.OnStateEnter(this, state.m_info, 0));
				entered = true;
			}
			else if (m_next != null)
			{
				m_elapsed += Time.deltaTime;
				if (m_elapsed < m_duration - 1e-5f)
				{
					Node from = m_current, to = m_next;
					Each(from, b => b.OnStateUpdate(this, from.m_info, 0));
					Each(to, b => b.OnStateUpdate(this, to.m_info, 0));
					return;
				}
				Finish();
			}
			Node current = m_current;
			if (!entered && current != null)
			{
				Each(current, b => b.OnStateUpdate(this, current.m_info, 0));
			}
			// a transition from the current state, else from the innermost state machine around it
			for (Node n = m_current; n != null && m_next == null; n = n.m_parent)
			{
				Link link = m_links.Find(l => l.m_from == n && (!l.m_hasTrigger || m_triggers.Contains(l.m_trigger)));
				if (link != null)
				{
					Begin(link);
					break;
				}
			}
		}

		static Node Leaf(Node n)
		{
			while (n != null && n.m_machine)
			{
				n = n.m_default;
			}
			return n;
		}

		// a state machine entered by its name (and the ones its Entry leads into) gets OnStateMachineEnter
		void EnterMachines(Node n)
		{
			for (; n != null && n.m_machine; n = n.m_default)
			{
				if (n.m_parent != null)
				{
					Node machine = n;
					Each(machine, b => b.OnStateMachineEnter(this, machine.m_pathHash));
				}
			}
		}

		void Begin(Link link)
		{
			Node to = Leaf(link.m_to);
			if (to == null)
			{
				return;
			}
			if (link.m_hasTrigger)
			{
				m_triggers.Remove(link.m_trigger);
			}
			m_next = to;
			m_elapsed = 0f;
			m_duration = link.m_duration;
			m_transitionHash = m_duration > 0f ? StringToHash(m_current.m_name + " -> " + to.m_name) : 0;
			EnterMachines(link.m_to);
			Each(to, b => b.OnStateEnter(this, to.m_info, 0));
			if (m_duration <= 0f && m_next == to)
			{
				Finish();
			}
		}

		void Finish()
		{
			Node from = m_current;
			m_current = m_next;
			m_next = null;
			m_stateName = m_current.m_name;
			Each(from, b => b.OnStateExit(this, from.m_info, 0));
			for (Node p = from.m_parent; p != null && p.m_parent != null && !p.Contains(m_current); p = p.m_parent)
			{
				Node machine = p;
				Each(machine, b => b.OnStateMachineExit(this, machine.m_pathHash));
			}
			m_transitionHash = 0;
		}

		// a behaviour's exception is logged, as Unity does, and the others still run
		void Each(Node n, Action<StateMachineBehaviour> message)
		{
			foreach (StateMachineBehaviour b in n.m_behaviours)
			{
				try
				{
					message(b);
				}
				catch (Exception e)
				{
					Debug.LogException(e, this);
				}
			}
		}

		#endregion
	}
}
