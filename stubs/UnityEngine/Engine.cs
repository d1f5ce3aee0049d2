// Stand-in for the Unity player's loop: frames, messages, invokes and coroutines, level loads,
// renderer visibility and the 2D physics step. The example registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Call {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public double due;
			public float repeat;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> calls = new List<Call>();
		internal static double time;
		internal static int frame;
		internal static bool loading;
		static int pendingLevel = -1;
		static readonly HashSet<string> reported = new HashSet<string>();

		/// <summary>The scenes by build index, as the example builds them.</summary>
		public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		/// <summary>Counts the level loads, so a caller can see that one happened.</summary>
		public static int loads { get; private set; }

		/// <summary>Quits the running game: every object goes, kept ones too, and time starts over.</summary>
		public static void Reset() {
			foreach (var o in objects.ToList()) Kill(o);
			calls.Clear();
			time = 0;
			Time.timeScale = 1;
			Input.finger = null;
			Input.acceleration = Vector3.zero;
			Application.internetReachability = NetworkReachability.NotReachable;
		}

		internal static void LoadLevel(int n) => pendingLevel = n;

		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			for (bool any = true; any; ) {
				any = false;
				foreach (var b in Live<MonoBehaviour>().Where(b => !b.started)) {
					b.started = any = true;
					Send(b, "Start");
				}
			}
			// Physics moves once a frame by the frame's delta time, before Update and with no
			// FixedUpdate; Unity steps it on a fixed timestep, zero or more times a frame.
			foreach (var r in Live<Rigidbody2D>()) r.Step(Time.deltaTime);
			foreach (var b in Live<MonoBehaviour>()) Send(b, "Update");
			RunCalls();
			foreach (var b in Live<MonoBehaviour>()) Send(b, "LateUpdate");
			var cam = GameObject.Find("Main Camera")?.GetComponent<Camera>();
			if (cam != null)
				foreach (var r in Live<Renderer>()) {
					// Only the Main Camera counts, with its fixed view box; in Unity a renderer is
					// visible to any camera, the editor's scene view too.
					bool seen = cam.Sees(r.bounds);
					if (seen == r.visible) continue;
					r.visible = seen;
					foreach (var b in r.gameObject.components.OfType<MonoBehaviour>()) Send(b, seen ? "OnBecameVisible" : "OnBecameInvisible");
				}
			foreach (var o in objects.Where(o => o.dieAt <= time + 1e-9).ToList()) Kill(o);
			if (pendingLevel >= 0) Load();
		}

		static void Load() {
			var (name, build) = scenes[pendingLevel];
			pendingLevel = -1;
			foreach (var o in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Kill(o);
			Application.loadedLevelName = name;
			loading = true;
			build();
			loading = false;
			loads++;
			foreach (var b in Live<MonoBehaviour>().Where(b => !b.awoken)) Wake(b);
		}

		static List<T> Live<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>().ToList();

		static void Kill(GameObject o) {
			foreach (var g in o.Tree().ToList()) {
				g.destroyed = true;
				objects.Remove(g);
			}
			o.transform.SetParent(null);
		}

		static void RunCalls() {
			foreach (var c in calls.ToList()) {
				if (c.owner.Dead || (c.routine != null && !c.owner.gameObject.activeInHierarchy)) calls.Remove(c);
				else if (c.frame < frame && c.due <= time + 1e-9) {
					if (c.repeat > 0) c.due += c.repeat;
					else calls.Remove(c);
					if (c.routine != null) Step(c.owner, c.routine);
					else Send(c.owner, c.method, true);
				}
			}
		}

		// Runs a coroutine to its next yield, and schedules the rest.
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			try {
				if (!routine.MoveNext()) return;
			} catch (Exception x) {
				Report(x);
				return;
			}
			// Any yield other than WaitForSeconds, such as WaitForEndOfFrame or another
			// IEnumerator, resumes on the next frame; Unity waits for those.
			double wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			calls.Add(new Call { owner = owner, routine = routine, due = time + wait, frame = frame });
		}

		internal static void Wake(MonoBehaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Send(b, "Awake");
			}
			Send(b, "OnEnable");
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Calls a message by name, private ones too; an exception is printed once and the frame goes on.
		internal static void Send(Component c, string message, bool evenInactive = false, params object[] args) {
			if (c.Dead || (!evenInactive && !c.gameObject.activeInHierarchy)) return;
			var key = (c.GetType(), message);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(c, args);
			} catch (TargetInvocationException x) {
				Report(x.InnerException);
			}
		}

		public static void Report(Exception x) {
			var where = x.StackTrace?.Split('\n').Take(2).Select(l => l.Trim()).ToArray() ?? new string[0];
			if (reported.Add(x.GetType() + x.Message + string.Join("", where)))
				Console.WriteLine(x.GetType().Name + ": " + x.Message + " " + string.Join(" ", where));
		}

		// Copies the tree; references to objects inside it point at the copies.
		internal static GameObject Instantiate(GameObject original) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool was = loading;
			loading = true;
			var copy = Copy(original, null, map);
			loading = was;
			copy.name = original.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>())
				for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
						else if (v is Object[] array && array.Any(e => e != null && map.ContainsKey(e))) {
							var a = (Object[])array.Clone();
							for (int i = 0; i < a.Length; i++) if (a[i] != null && map.TryGetValue(a[i], out var e)) a[i] = (Object)e;
							f.SetValue(c, a);
						}
					}
			if (!loading) foreach (var b in copy.GetComponentsInChildren<MonoBehaviour>()) Wake(b);
			return copy;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<object, object> map) {
			var g = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.SetParent(parent);
			g.transform.localPosition = src.transform.localPosition;
			foreach (var c in src.components.Where(c => !(c is Transform))) {
				var k = (Component)c.Clone();
				k.gameObject = g;
				if (k is MonoBehaviour b) b.awoken = b.started = false;
				if (k is Renderer r) r.visible = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (var child in src.transform.children.ToList()) Copy(child.gameObject, g.transform, map);
			return g;
		}
	}
}
