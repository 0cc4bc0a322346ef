// Engine stand-in: the host's side (not Unity API). It holds the scene, runs the frames and the
// scripts' life cycle, and takes what the example and the tests tell it: scenes, contacts, axes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool building;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static string pending_scene;
		static List<Object> to_destroy = new List<Object>();
		static List<GameObject[]> contacts = new List<GameObject[]>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frame_count;

		// Every line that a device would show or play, in order.
		public static List<string> lines = new List<string>();
		public static bool quiet;
		public static string scene { get; private set; }

		public static void print(string line) {
			lines.Add(line);
			if (!quiet) Console.WriteLine(line);
		}

		public static void register_scene(string name, Action build) { scenes[name] = build; }

		// Back to an empty engine: no objects, default time, an empty PlayerPrefs store kept in memory.
		public static void reset() {
			objects.Clear();
			coroutines.Clear();
			to_destroy.Clear();
			contacts.Clear();
			axes.Clear();
			lines.Clear();
			pending_scene = null;
			scene = null;
			Time.reset();
			PlayerPrefs.use_file(null);
		}

		internal static void request_scene(string name) {
			if (!scenes.ContainsKey(name)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pending_scene = name;
		}

		// Loads a scene at once: every object not kept is destroyed, then the scene is built and woken.
		public static void load_scene(string name) {
			string key = scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
			foreach (GameObject g in objects.ToList()) {
				if (!g.transform.root.gameObject.kept) destroy_now(g);
			}
			scene = key;
			print("scene: " + key);
			int first = objects.Count;
			building = true;
			try {
				scenes[key]();
			} finally {
				building = false;
			}
			foreach (GameObject g in objects.Skip(first).ToList()) {
				if (g.activeInHierarchy) wake_object(g);
			}
		}

		// The asset that Instantiate copies: out of the scene, never run or found.
		public static void prefab(GameObject g) {
			objects.Remove(g);
			foreach (Transform child in g.transform.children) prefab(child.gameObject);
		}

		public static void run(float seconds) {
			int frames = (int)Math.Round(seconds / 0.02f);
			for (int i = 0; i < frames; i++) frame(0.02f);
		}

		public static void frame(float dt) {
			frame_count++;
			Time.step(dt);
			if (pending_scene != null) {
				string next = pending_scene;
				pending_scene = null;
				load_scene(next);
			}
			foreach (Behaviour b in behaviours()) {
				if (!b.started && b.awake && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					call(b, "Start");
				}
			}
			// Physics runs once per frame with that frame's step and no FixedUpdate is called,
			// whereas Unity runs physics and FixedUpdate in fixed steps of Time.fixedDeltaTime.
			physics_step();
			foreach (Behaviour b in behaviours()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) call(b, "Update");
			}
			foreach (Coroutine c in coroutines.ToList()) tick(c);
			foreach (Behaviour b in behaviours()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) call(b, "LateUpdate");
			}
			foreach (Object o in to_destroy.ToList()) destroy_now(o);
			to_destroy.Clear();
		}

		static List<Behaviour> behaviours() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
		}

		// ---- scripts ----

		static MethodInfo find_method(Type t, string name) {
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType) {
				m = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			}
			methods[(t, name)] = m;
			return m;
		}

		// Calls a script's method as the engine would; an exception is logged and the game goes on.
		internal static bool call(Component c, string method, object arg = null) {
			MethodInfo m = find_method(c.GetType(), method);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[0];
			if (ps.Length == 1) {
				Type pt = ps[0].ParameterType;
				if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg)) arg = Convert.ChangeType(arg, pt);
				args = new object[] { arg };
			}
			try {
				object result = m.Invoke(c, args);
				if (result is IEnumerator e && c is MonoBehaviour mb) start_coroutine(mb, e);
			} catch (TargetInvocationException ex) {
				Debug.LogError(c.GetType().Name + "." + method + ": " + ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
			}
			return true;
		}

		internal static int send(GameObject g, string method, object arg) {
			int n = 0;
			foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) {
				if (call(mb, method, arg)) n++;
			}
			return n;
		}

		internal static void wake(Behaviour b) {
			if (!b.awake) {
				b.awake = true;
				call(b, "Awake");
			}
			if (b.enabled) call(b, "OnEnable");
		}

		static void wake_object(GameObject g) {
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) wake(b);
		}

		// Runs OnEnable/OnDisable (and a first Awake) down the hierarchy when an object turns on or off.
		internal static void activation_changed(GameObject g, bool now_active) {
			if (building && now_active) return;
			if (now_active) {
				wake_object(g);
			} else {
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) {
					if (b.awake && b.enabled) call(b, "OnDisable");
				}
				coroutines.RemoveAll(c => c.owner.gameObject == g);
			}
			foreach (Transform child in g.transform.children.ToList()) {
				if (child.gameObject.active_self) activation_changed(child.gameObject, now_active);
			}
		}

		// ---- coroutines ----

		internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, started_frame = frame_count };
			c.stack.Push(routine);
			coroutines.Add(c);
			step(c);
			return c;
		}

		static void tick(Coroutine c) {
			if (c.done || c.started_frame == frame_count) return;
			if (c.owner.gone || !c.owner.gameObject.activeInHierarchy) {
				coroutines.Remove(c);
				return;
			}
			if (Time.time + 1e-4f < c.resume_at) return;
			step(c);
		}

		static void step(Coroutine c) {
			while (c.stack.Count > 0) {
				IEnumerator e = c.stack.Peek();
				bool more;
				try {
					more = e.MoveNext();
				} catch (Exception ex) {
					Debug.LogError(c.owner.GetType().Name + " coroutine: " + ex.GetType().Name + ": " + ex.Message);
					break;
				}
				if (!more) {
					c.stack.Pop();
					continue;
				}
				if (e.Current is IEnumerator inner) {
					c.stack.Push(inner);
					continue;
				}
				c.resume_at = e.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		// ---- destroy and copy ----

		internal static void destroy_later(Object o) {
			if (!ReferenceEquals(o, null) && !to_destroy.Contains(o)) to_destroy.Add(o);
		}

		static void destroy_now(Object o) {
			if (o.destroyed) return;
			if (o is GameObject g) {
				if (g.activeInHierarchy) activation_changed(g, false);
				foreach (Transform child in g.transform.children.ToList()) destroy_now(child.gameObject);
				g.destroyed = true;
				objects.Remove(g);
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				contacts.RemoveAll(p => p[0] == g || p[1] == g);
			} else if (o is Component c) {
				if (c is Behaviour b && b.awake && b.enabled && c.gameObject.activeInHierarchy) call(b, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		internal static GameObject clone(GameObject source, Vector3 position, Quaternion rotation, out Dictionary<Object, Object> map) {
			map = new Dictionary<Object, Object>();
			bool was_building = building;
			building = true;
			GameObject copy = copy_tree(source, null, map);
			building = was_building;
			foreach (Component c in map.Values.OfType<Component>()) remap_fields(c, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (!building && copy.activeInHierarchy) {
				foreach (GameObject g in map.Values.OfType<GameObject>()) {
					if (g.activeInHierarchy) wake_object(g);
				}
			}
			return copy;
		}

		static GameObject copy_tree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.active_self = source.active_self;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1)) {
				Component cc = (Component)c.shallow_copy();
				cc.gameObject = copy;
				cc.copied();
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) copy_tree(child.gameObject, copy.transform, map);
			return copy;
		}

		// References into the copied tree point at the copies, as in Unity.
		static void remap_fields(Component c, Dictionary<Object, Object> map) {
			for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object m)) {
						f.SetValue(c, m);
					} else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						Array na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++) {
							if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) na.SetValue(me, i);
						}
						f.SetValue(c, na);
					} else if (v is IList list && v.GetType().IsGenericType) {
						IList nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out Object me) ? me : e);
						f.SetValue(c, nl);
					}
				}
			}
		}

		// ---- physics ----

		// A and B start touching: each gets the Enter call, a trigger's if either collider is a trigger.
		public static void touch(GameObject a, GameObject b) {
			if (contacts.Any(p => p[0] == a && p[1] == b || p[0] == b && p[1] == a)) return;
			contacts.Add(new[] { a, b });
			contact_message(a, b, "Enter");
		}

		public static void untouch(GameObject a, GameObject b) {
			GameObject[] pair = contacts.FirstOrDefault(p => p[0] == a && p[1] == b || p[0] == b && p[1] == a);
			if (pair == null) return;
			contacts.Remove(pair);
			contact_message(a, b, "Exit");
		}

		// Each pair of colliders counts: one with a trigger in it gives trigger calls, one of two solid
		// colliders gives collision calls, so an object with both kinds can get both.
		static void contact_message(GameObject a, GameObject b, string phase) {
			Collider trigger_a = null, trigger_b = null;
			bool solid = false;
			foreach (Collider ca in a.components.OfType<Collider>()) {
				foreach (Collider cb in b.components.OfType<Collider>()) {
					if (!ca.isTrigger && !cb.isTrigger) {
						solid = true;
					} else if (trigger_a == null) {
						trigger_a = ca;
						trigger_b = cb;
					}
				}
			}
			if (trigger_a != null) {
				send_if(a, "OnTrigger" + phase, trigger_b);
				send_if(b, "OnTrigger" + phase, trigger_a);
			}
			// Collision calls here need no Rigidbody on either object, unlike Unity, where at
			// least one of the two must carry a non-kinematic Rigidbody.
			if (solid) {
				send_if(a, "OnCollision" + phase, new Collision(b));
				send_if(b, "OnCollision" + phase, new Collision(a));
			}
		}

		static void send_if(GameObject g, string method, object arg) {
			if (g.activeInHierarchy) send(g, method, arg);
		}

		static void physics_step() {
			foreach (Rigidbody r in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) {
				// Moving is only velocity times deltaTime: there is no gravity, drag or collision
				// response, and contacts begin only when the host calls touch, not when bounds
				// meet, unlike Unity's physics.
				if (!r.isKinematic && (r.constraints & RigidbodyConstraints.FreezePosition) == 0) {
					r.transform.position += r.velocity * Time.deltaTime;
				}
			}
			contacts.RemoveAll(p => p[0].gone || p[1].gone);
			foreach (GameObject[] p in contacts.ToList()) {
				if (p[0].activeInHierarchy && p[1].activeInHierarchy) contact_message(p[0], p[1], "Stay");
			}
		}

		internal static IEnumerable<Collider> colliders() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);
		}

		// An active object of that name, else an inactive one: what the editor would pick.
		public static GameObject find(string name) {
			return GameObject.Find(name) ?? objects.FirstOrDefault(g => g.name == name);
		}

		// ---- input ----

		public static void set_axis(string name, float value) { axes[name] = value; }
	}

	public static class Time {
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;

		internal static void step(float dt) {
			unscaledDeltaTime = dt;
			// deltaTime is not capped by maximumDeltaTime here, though Unity caps it: a 1-second
			// frame at timeScale 1 gives deltaTime 1 rather than about 0.333.
			deltaTime = dt * timeScale;
			time += deltaTime;
		}

		internal static void reset() {
			deltaTime = unscaledDeltaTime = time = 0;
			timeScale = 1;
			fixedDeltaTime = 0.02f;
			maximumDeltaTime = 0.3333333f;
		}
	}

	/// <summary>
	/// An axis the host never set reads 0 here, whereas Unity throws for an axis missing from its
	/// input settings. A set value comes back as set, without Unity's keyboard smoothing toward the
	/// target.
	/// </summary>
	public static class Input {
		// The engine's input axes, set by the host.
		public static float GetAxis(string name) { return Host.axes.TryGetValue(name, out float v) ? v : 0; }
	}

	public static class Application {
		public static void LoadLevel(string name) { Host.request_scene(name); }
		/// <summary>
		/// The address becomes a printed line instead of being opened in a browser as in Unity.
		/// </summary>
		public static void OpenURL(string url) { Host.print("url: " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Host.print(message + ""); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Host.print("error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		/// <summary>
		/// Nothing is drawn here, whereas Unity draws the ray in the editor's Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// Kept in a file when the host names one (the example), else in memory (the tests).
	public static class PlayerPrefs {
		static Dictionary<string, int> store = new Dictionary<string, int>();
		static string file;

		public static void use_file(string path) {
			file = path;
			store.Clear();
			if (path == null || !System.IO.File.Exists(path)) return;
			foreach (string line in System.IO.File.ReadAllLines(path)) {
				int eq = line.LastIndexOf('=');
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) store[line.Substring(0, eq)] = v;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int default_value) { return store.TryGetValue(key, out int v) ? v : default_value; }
		/// <summary>
		/// Each SetInt and DeleteAll rewrites the whole file at once when a file is named, whereas
		/// Unity keeps changes in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) {
			store[key] = value;
			Save();
		}
		public static void DeleteAll() {
			store.Clear();
			Save();
		}
		public static void Save() {
			if (file != null) System.IO.File.WriteAllLines(file, store.Select(p => p.Key + "=" + p.Value));
		}
	}
}
