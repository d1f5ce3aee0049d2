// Stand-in for Unity's object model (Object, GameObject, Component, Transform, MonoBehaviour):
// only what the game's scripts and the example call. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
#pragma warning disable CS0660, CS0661
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool Dead => destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.Dead, bn = (object)b == null || b.Dead;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		internal Object Clone() => (Object)MemberwiseClone();
		public static GameObject Instantiate(GameObject original) => Engine.Instantiate(original);
		/// <summary>
		/// Only a GameObject can be destroyed here: a component throws an invalid cast, where Unity
		/// removes that component alone.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => ((GameObject)obj).dieAt = Engine.time + t;
		public static void DontDestroyOnLoad(Object obj) => (obj as GameObject ?? ((Component)obj).gameObject).kept = true;
		public static T[] FindObjectsOfType<T>() where T : Component =>
			Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal double dieAt = double.PositiveInfinity;
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform { get; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		/// <summary>
		/// Matches the name only; Unity also takes a path such as parent/child.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() where T : Component => Tree().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		/// <summary>
		/// A message nobody handles is dropped in silence; Unity's default logs an error that it
		/// has no receiver.
		/// </summary>
		public void SendMessage(string message, object value) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, false, value);
		}
		internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour b && activeInHierarchy && !Engine.loading) Engine.Wake(b);
			return c;
		}

		// OnEnable/OnDisable go to the behaviours that turn active or inactive with this object.
		public void SetActive(bool value) {
			if (activeSelf == value) return;
			var before = GetComponentsInChildren<MonoBehaviour>();
			activeSelf = value;
			if (Engine.loading) return;
			var after = GetComponentsInChildren<MonoBehaviour>();
			foreach (var b in before.Except(after)) Engine.Send(b, "OnDisable", true);
			foreach (var b in after.Except(before)) Engine.Wake(b);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		internal override bool Dead => destroyed || gameObject.destroyed;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();
	}

	// Positions only: no rotation or scale.
	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];

		public void SetParent(Transform p) {
			var keep = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = keep;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		public void Invoke(string method, float time) => InvokeRepeating(method, time, 0);
		public void InvokeRepeating(string method, float time, float repeat) =>
			Engine.calls.Add(new Engine.Call { owner = this, method = method, due = Engine.time + time, repeat = repeat, frame = Engine.frame });
		public void CancelInvoke(string method) => Engine.calls.RemoveAll(c => ReferenceEquals(c.owner, this) && c.method == method);
		public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
