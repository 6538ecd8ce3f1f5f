// Stand-in for the Unity engine's Animator (UnityEngine): the host gives its states, the triggers
// that lead from one to another, a state's length after which it moves on, events called at a
// time in a state (as a clip's animation events) and the StateMachineBehaviours on a state, as the
// controller asset would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string name;

		public bool IsName(string name)
		{
			return this.name == name;
		}
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public class Animator : Behaviour
	{
		private class State
		{
			public string name, next;
			public float length;
			public List<KeyValuePair<float, Action>> events = new List<KeyValuePair<float, Action>>();
			public StateMachineBehaviour[] behaviours;
		}

		private readonly List<State> states = new List<State>();
		private readonly List<string[]> transitions = new List<string[]>();
		private readonly HashSet<string> triggers = new HashSet<string>();
		private State current;
		private float time;
		private int fired;

		/// <summary>The first state added is the default one.</summary>
		public void AddState(string name, float length = 0, string next = null, params StateMachineBehaviour[] behaviours)
		{
			states.Add(new State { name = name, length = length, next = next, behaviours = behaviours });
		}

		/// <summary>A trigger leads from a state, or from any with null, to another.</summary>
		public void AddTransition(string from, string trigger, string to)
		{
			transitions.Add(new[] { from, trigger, to });
		}

		public void AddEvent(string state, float time, Action action)
		{
			List<KeyValuePair<float, Action>> events = states.First(s => s.name == state).events;
			events.Add(new KeyValuePair<float, Action>(time, action));
			events.Sort((a, b) => a.Key.CompareTo(b.Key));
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { name = current == null ? null : current.name };
		}

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			PlayerLoop.Print("animator " + gameObject.name + ": " + name);
		}

		public void SetInteger(string name, int value)
		{
			PlayerLoop.Print("animator " + gameObject.name + ": " + name + " = " + value);
		}

		public void SetBool(string name, bool value)
		{
			PlayerLoop.Print("animator " + gameObject.name + ": " + name + " = " + value);
		}

		/// <summary>Enabled again, it starts over in its default state, its triggers cleared.</summary>
		private void OnEnable()
		{
			triggers.Clear();
			current = null;
			Enter(states.FirstOrDefault());
		}

		internal void Tick()
		{
			if (current == null) {
				return;
			}
			string[] transition = transitions.FirstOrDefault(t => (t[0] == null || t[0] == current.name) && triggers.Contains(t[1]));
			if (transition != null) {
				triggers.Remove(transition[1]);
				Go(transition[2]);
			}
			time += Time.deltaTime;
			while (fired < current.events.Count && current.events[fired].Key <= time) {
				current.events[fired++].Value();
			}
			if (current.next != null && time >= current.length) {
				Go(current.next);
			}
		}

		private void Go(string name)
		{
			foreach (StateMachineBehaviour behaviour in current.behaviours) {
				behaviour.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			}
			Enter(states.First(s => s.name == name));
		}

		private void Enter(State state)
		{
			current = state;
			time = 0;
			fired = 0;
		}
	}
}
