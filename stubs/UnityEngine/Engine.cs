// Stand-in for the Unity engine, which can't run here: objects, components, scenes and the frame
// loop, plain, with only what src/ calls. Engine holds the few entry points that the start uses to
// play the engine's part: the scene builders, prefabs, layer names and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// Builds scene n, as the engine's scene file would: Application.LoadLevel(n) calls it.
		public static Action[] Scenes;
		// Layer names by index, for LayerMask.NameToLayer.
		public static string[] Layers = { "Default" };
		internal static List<GameObject> objects = new List<GameObject>();
		internal static float time;
		internal static int pendingLevel = -1;
		static List<(float at, Component owner, Action run)> timers = new List<(float, Component, Action)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Starts afresh at scene n: drops every object, those kept by DontDestroyOnLoad too.
		public static void Load(int n) {
			Random.rng = new System.Random(1);
			time = 0;
			Load(n, true);
		}

		static void Load(int n, bool all) {
			pendingLevel = -1;
			foreach (var g in objects.ToArray())
				if (g.transform.parent == null && (all || !g.kept)) Object.Destroy(g);
			if (all) timers.Clear();
			Application.loadedLevel = n;
			Scenes[n]();
		}

		// Marks an object as a prefab: out of the scene, it doesn't run, isn't found or hit, and
		// Instantiate copies it into the scene.
		public static GameObject Prefab(GameObject g) {
			g.prefab = true;
			return g;
		}

		// Runs frames of 0.02 s for the given time.
		public static void Run(float seconds) {
			for (int i = (int)Math.Round(seconds / 0.02f); i > 0; i--) Step(0.02f);
		}

		public static void Step(float dt) {
			Time.deltaTime = dt;
			time += dt;
			var live = new List<Component>();
			foreach (var g in objects.ToArray())
				foreach (var c in g.components.ToArray()) {
					if (!Runs(c)) { c.onEnabled = false; continue; }
					if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
					if (!c.onEnabled) { c.onEnabled = true; Call(c, "OnEnable"); }
					live.Add(c);
				}
			foreach (var c in live)
				if (!c.started && Runs(c)) { c.started = true; Call(c, "Start"); }
			foreach (var c in live) if (Runs(c)) Call(c, "Update");
			foreach (var t in timers.Where(t => t.at <= time).ToList()) {
				timers.Remove(t);
				if (ReferenceEquals(t.owner, null) || t.owner) t.run();
			}
			foreach (var c in live) if (Runs(c)) Call(c, "LateUpdate");
			Physics.Step(dt);
			if (pendingLevel >= 0) Load(pendingLevel, false);
		}

		static bool Runs(Component c) => c && c.go.InScene && c.go.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

		internal static void After(float delay, Component owner, Action run) => timers.Add((time + delay, owner, run));

		// Runs a coroutine to its next yield, then schedules the rest; it stops once its object is
		// inactive.
		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (!owner.gameObject.activeInHierarchy || !routine.MoveNext()) return;
			After(routine.Current is WaitForSeconds w ? w.seconds : 0, owner, () => Resume(owner, routine));
		}

		// Calls a method by name, private ones too; an exception is logged and the frame goes on.
		internal static void Call(Component c, string name, object arg = null) {
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null || !c) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.Error.WriteLine($"{e.InnerException.GetType().Name} in {key.Item1}.{name}: {e.InnerException.Message}"); }
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		// The scene changes at the end of the frame.
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
	}

	public static class Time {
		public static float deltaTime;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? b && ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		// Copies the whole hierarchy with its components' serialized fields; references inside it
		// point into the copy. Returns the copy of original, a GameObject or a component.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object>();
			var clone = ((original as Component)?.gameObject ?? (GameObject)original).Clone(null, map);
			foreach (var pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.IsPublic || f.IsDefined(typeof(SerializeField)))
							f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return map[original];
		}

		static object Map(object value, Dictionary<Object, Object> map) {
			if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (!(value is Object[] a)) return value;
			var copy = (Object[])a.Clone();
			for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Map(copy[i], map);
			return copy;
		}

		public static void Destroy(Object obj, float t = 0) {
			if (t > 0) { Engine.After(t, null, () => Destroy(obj)); return; }
			if (!obj) return;
			obj.destroyed = true;
			if (obj is Component c) { c.go.components.Remove(c); return; }
			var g = (GameObject)obj;
			foreach (var child in g.transform.children.ToArray()) Destroy(child.gameObject);
			g.transform.Attach(null);
			g.transform.destroyed = true;
			foreach (var k in g.components) k.destroyed = true;
			Engine.objects.Remove(g);
		}

		public static void DestroyObject(Object obj) => Destroy(obj);

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool prefab, kept;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform { go = this };
			Engine.objects.Add(this);
		}

		internal bool InScene => !prefab && (transform.parent == null || transform.parent.gameObject.InScene);
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { go = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() =>
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		// Calls the method on every component that has it, private ones too.
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components.ToArray()) Engine.Call(c, methodName, value);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.InScene && g.activeInHierarchy && g.name == name);

		internal GameObject Clone(Transform parent, Dictionary<Object, Object> map) {
			var g = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, activeSelf = activeSelf };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.Attach(parent);
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (var c in components) {
				var k = (Component)Activator.CreateInstance(c.GetType());
				k.go = g;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in transform.children) child.gameObject.Clone(g.transform, map);
			return g;
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, onEnabled, started;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public string tag => go.tag;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

		public void Invoke(string methodName, float time) => Engine.After(time, this, () => Engine.Call(this, methodName));
	}

	public class Transform : Component {
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}

		public Quaternion rotation {
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
		}

		// Keeps the world position and rotation.
		public Transform parent {
			get => up;
			set {
				var p = position;
				var r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform p) {
			up?.children.Remove(this);
			up = p;
			p?.children.Add(this);
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 eulerAngles => rotation.eulerAngles;

		// A direct child by name, inactive ones too.
		public Transform FindChild(string n) => children.FirstOrDefault(c => c.name == n);

		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		// Moves in this object's own space.
		public void Translate(Vector3 translation) => position += rotation * translation;

		public void DetachChildren() {
			foreach (var c in children.ToArray()) c.parent = null;
		}
	}
}
