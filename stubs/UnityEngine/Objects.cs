// Engine stand-in: Unity's objects, game objects, components and scripts, with the engine's life cycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;
		string object_name;
		public virtual string name { get { return object_name; } set { object_name = value; } }

		internal virtual bool gone { get { return destroyed; } }
		static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.gone; }

		// A destroyed object equals null and reads as false, as in Unity.
		public static implicit operator bool(Object o) { return alive(o); }
		public static bool operator ==(Object a, Object b) {
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(b, null)) return !alive(a);
			if (ReferenceEquals(a, null)) return !alive(b);
			return false;
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// The stub returns only the name. Unity's Object.ToString appends the type name in
		/// parentheses after it.
		/// </summary>
		public override string ToString() { return name; }

		internal Object shallow_copy() { return (Object)MemberwiseClone(); }

		// Copies a game object with its scripts and children into the scene.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = Host.clone(source, position, rotation, out Dictionary<Object, Object> map);
			return (T)map[original];
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object {
			return Host.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static void Destroy(Object o) { Host.destroy_later(o); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o as Component).gameObject;
			// Marks the root of whatever hierarchy the object sits in. Unity applies
			// DontDestroyOnLoad only to root objects and warns when it is given a child.
			go.transform.root.gameObject.kept = true;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}
		public GameObject() : this("New Game Object") { }

		public bool activeSelf { get { return active_self; } }
		public bool activeInHierarchy {
			get { return active_self && !gone && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public GameObject gameObject { get { return this; } }

		public void SetActive(bool value) {
			if (value == active_self) return;
			bool was = activeInHierarchy;
			active_self = value;
			if (was != activeInHierarchy) Host.activation_changed(this, !was);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy && !Host.building) Host.wake(b);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T t && !c.destroyed) return t;
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			if (!activeInHierarchy) return found.ToArray();
			found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage(string method, object value = null) {
			if (Host.send(this, method, value) == 0) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		// Both look at active objects only.
		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool gone { get { return destroyed || gameObject.destroyed; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string method, object value = null) { gameObject.SendMessage(method, value); }

		// Called on a fresh copy made by Instantiate, to part it from the original.
		internal virtual void copied() { }
	}

	public class Behaviour : Component {
		bool is_enabled = true;
		internal bool awake, started;
		public bool enabled {
			get { return is_enabled; }
			set {
				if (value == is_enabled) return;
				is_enabled = value;
				if (awake && gameObject.activeInHierarchy) Host.call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal override void copied() { awake = false; started = false; }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.start_coroutine(this, routine); }
		public void StopAllCoroutines() {
			foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true;
			Host.coroutines.RemoveAll(c => c.done);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float resume_at;
		internal int started_frame;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	public class Transform : Component {
		Vector3 local_position;
		Quaternion local_rotation = Quaternion.identity;
		Transform parent_t;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parent_t; } set { SetParent(value); } }
		public Transform root { get { return parent_t == null ? this : parent_t.root; } }

		// Keeps the world place, as Unity does by default.
		public void SetParent(Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent_t != null) parent_t.children.Remove(this);
			parent_t = p;
			if (p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
		}

		public Vector3 localPosition { get { return local_position; } set { local_position = value; } }
		public Quaternion localRotation { get { return local_rotation; } set { local_rotation = value; } }

		public Vector3 position {
			// Ignores the parents' localScale. Unity scales the local position by the parent's
			// scale before rotating and offsetting it, and the setter here inverts only rotation
			// and offset.
			get { return parent_t == null ? local_position : parent_t.position + parent_t.rotation * local_position; }
			set { local_position = parent_t == null ? value : Quaternion.Inverse(parent_t.rotation) * (value - parent_t.position); }
		}
		public Quaternion rotation {
			get { return parent_t == null ? local_rotation : parent_t.rotation * local_rotation; }
			set { local_rotation = parent_t == null ? value : Quaternion.Inverse(parent_t.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// In the object's own space.
		public void Translate(Vector3 t) { position += rotation * t; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point) {
			Vector3 d = point - position;
			if (d.sqrMagnitude > 1e-9f) rotation = Quaternion.LookRotation(d);
		}
	}
}
