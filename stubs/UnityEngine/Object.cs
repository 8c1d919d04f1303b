// Stand-in for the Unity engine (the host, which is not rebuilt): its objects, components and
// behaviours, with only the members that the game's scripts call. Nothing is drawn or heard.
using System.Collections;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		/// <summary>Removes a game object, its children and their coroutines at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (obj is GameObject gameObject)
				Host.doomed.Add(gameObject);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Collider collider => GetComponent<Collider>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Animation animation => GetComponent<Animation>();

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

		/// <summary>Starts the method of that name, private ones too, so that it can be stopped by name.</summary>
		public void StartCoroutine(string methodName) =>
			StartCoroutine((IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null), methodName);

		public void StopCoroutine(string methodName) {
			foreach (var routine in Host.routines.Where(r => r.owner == this && r.name == methodName))
				routine.done = true;
		}

		void StartCoroutine(IEnumerator body, string name) {
			var routine = new Host.Routine { owner = this, body = body, name = name };
			Host.routines.Add(routine);
			routine.Step();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject() {
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		/// <summary>The host's part: a component added to an active object is awoken at once.</summary>
		public T AddComponent<T>() where T : Component, new() {
			var component = new T();
			Attach(component);
			return component;
		}

		internal void Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			if (active && component is MonoBehaviour behaviour)
				Host.Awake(behaviour);
		}

		/// <summary>The first activation wakes the components; deactivation ends their coroutines.</summary>
		public void SetActive(bool value) {
			active = value;
			if (value) {
				foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
					Host.Awake(behaviour);
			} else {
				foreach (var routine in Host.routines.Where(r => r.owner.gameObject == this))
					routine.done = true;
				Host.touching.RemoveWhere(pair => pair.Item1.gameObject == this || pair.Item2.gameObject == this);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) =>
			Host.objects.FirstOrDefault(gameObject => gameObject.active && gameObject.tag == tag);

		public void SendMessage(string methodName) => Host.Send(this, methodName);
		public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value);

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
	}

	public class Transform : Component {
		public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Transform parent { get; set; }
		public Vector3 eulerAngles { get; private set; }

		public void Rotate(Vector3 eulers) =>
			eulerAngles = new Vector3(eulerAngles.x + eulers.x, eulerAngles.y + eulers.y, eulerAngles.z + eulers.z);
	}
}
