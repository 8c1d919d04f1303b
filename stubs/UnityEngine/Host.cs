// Stand-in for the Unity engine's host part (not rebuilt): the frame loop that wakes, starts and
// updates behaviours, resumes coroutines, sends trigger and other messages, and removes destroyed
// objects. Time runs in fixed steps of Time.deltaTime; nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int frame;

		internal static double Now => frame * (double)Time.deltaTime;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public bool done;
			int wakeFrame;
			double wakeAt;

			public bool Due => frame >= wakeFrame && Now + 1e-5 >= wakeAt;

			public void Step() {
				if (!body.MoveNext()) {
					done = true;
					return;
				}
				wakeFrame = frame + 1;
				wakeAt = body.Current is WaitForSeconds wait ? Now + wait.seconds : 0;
			}
		}

		/// <summary>Clears the scene, the coroutines and the clock, for a new round or test.</summary>
		public static void Reset() {
			objects.Clear();
			doomed.Clear();
			routines.Clear();
			touching.Clear();
			frame = 0;
			Application.loadedLevelName = null;
		}

		/// <summary>Runs frames for that many seconds of game time, or until a level is loaded.</summary>
		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && Application.loadedLevelName == null; i++)
				Frame();
		}

		public static void Frame() {
			frame++;
			var behaviours = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (var behaviour in behaviours.Where(b => !b.started)) {
				if (behaviour.enabled && behaviour.gameObject.active) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			foreach (var behaviour in behaviours) {
				if (behaviour.enabled && behaviour.started && behaviour.gameObject.active)
					Call(behaviour, "Update");
			}
			foreach (var routine in routines.ToList()) {
				if (!routine.done && routine.Due)
					routine.Step();
			}
			routines.RemoveAll(r => r.done);
			CheckTriggers();
			foreach (var gameObject in objects.Where(Doomed).ToList()) {
				gameObject.SetActive(false);
				objects.Remove(gameObject);
			}
			doomed.Clear();
		}

		static bool Doomed(GameObject gameObject) {
			for (var t = gameObject.transform; t != null; t = t.parent) {
				if (doomed.Contains(t.gameObject))
					return true;
			}
			return false;
		}

		/// <summary>A trigger message goes to each side when two boxes begin to overlap.</summary>
		static void CheckTriggers() {
			touching.RemoveWhere(pair => !Overlap(pair.Item1, pair.Item2));
			var colliders = objects.SelectMany(o => o.components.OfType<Collider>()).ToList();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!Overlap(a, b) || touching.Contains((b, a)) || !touching.Add((a, b)))
						continue;
					Send(a.gameObject, "OnTriggerEnter", b);
					if (b.gameObject.active)
						Send(b.gameObject, "OnTriggerEnter", a);
				}
			}
		}

		static bool Overlap(Collider a, Collider b) =>
			a.enabled && b.enabled && a.gameObject.active && b.gameObject.active && a.gameObject != b.gameObject
			&& Math.Abs(a.transform.position.x - b.transform.position.x) * 2 < a.size.x + b.size.x
			&& Math.Abs(a.transform.position.y - b.transform.position.y) * 2 < a.size.y + b.size.y;

		internal static void Awake(MonoBehaviour behaviour) {
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				Call(behaviour, "Awake");
			}
		}

		/// <summary>Calls the method of that name, whatever its access, on each component of the object.</summary>
		internal static void Send(GameObject gameObject, string methodName, params object[] args) {
			foreach (var component in gameObject.components.ToList())
				Call(component, methodName, args);
		}

		/// <summary>A method that returns IEnumerator is started as a coroutine on its component.</summary>
		static void Call(Component component, string methodName, params object[] args) {
			var method = Method(component.GetType(), methodName, args.Length);
			if (method?.Invoke(component, args) is IEnumerator routine && component is MonoBehaviour behaviour)
				behaviour.StartCoroutine(routine);
		}

		internal static MethodInfo Method(Type type, string name, int parameterCount) {
			if (!methods.TryGetValue((type, name, parameterCount), out var method)) {
				method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
				methods[(type, name, parameterCount)] = method;
			}
			return method;
		}
	}
}
