// Stand-in for the Unity engine's objects: GameObject, its components, the Transform hierarchy,
// MonoBehaviour with its coroutines, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {

		internal bool destroyed;
		string _name;

		public virtual string name { get => _name; set => _name = value; }

		/// <summary>Copies a prefab with its children and components, their fields copied but the readonly engine state.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy(Object obj, float t = 0f) => Engine.destroys.Add((obj, Engine.time + t));
	}

	public class GameObject : Object {

		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component => (T)Attach((T)Activator.CreateInstance(typeof(T), true));

		Component Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() =>
			transform.Hierarchy().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.local = transform.local;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			foreach (Component c in components.Where(c => !(c is Transform))) {
				Component n = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly) f.SetValue(n, f.GetValue(c));
			}
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Remove() {
			foreach (Transform t in transform.Hierarchy().ToList()) {
				t.gameObject.destroyed = true;
				Engine.objects.Remove(t.gameObject);
			}
			transform.parent = null;
		}
	}

	public class Component : Object {

		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

		/// <summary>Runs once when the component first becomes live in the scene.</summary>
		internal virtual void Begin() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>A position, a z angle kept in 0-360 and a scale; a child keeps its offset from its parent.</summary>
	public class Transform : Component {

		Transform _parent;
		float angle;
		internal Vector3 local;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get => _parent;
			set {
				Vector3 world = position;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			get => _parent == null ? local : _parent.position + local;
			set => local = _parent == null ? value : value - _parent.position;
		}

		public Vector3 eulerAngles {
			get => new Vector3(0, 0, angle);
			set => angle = (value.z % 360 + 360) % 360;
		}

		public Quaternion rotation {
			get => new Quaternion { z = angle };
			set => angle = value.z;
		}

		/// <summary>Moves along the object's own axes, turned by its angle.</summary>
		public void Translate(float x, float y, float z) {
			double a = angle * Math.PI / 180;
			position += new Vector3((float)(x * Math.Cos(a) - y * Math.Sin(a)), (float)(x * Math.Sin(a) + y * Math.Cos(a)), z);
		}

		public void Rotate(float x, float y, float z) => eulerAngles = new Vector3(0, 0, angle + z);

		internal IEnumerable<Transform> Hierarchy() => new[] { this }.Concat(children.SelectMany(c => c.Hierarchy()));
	}

	public class MonoBehaviour : Behaviour {

		public static void print(object message) => Debug.Log(message);

		internal override void Begin() => Engine.Call(this, "Start");

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

		/// <summary>Starts this behaviour's own method of that name, with its one argument where given.</summary>
		public Coroutine StartCoroutine(string methodName, object value = null) =>
			Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName, value), methodName);

		public void StopCoroutine(string methodName) {
			foreach (Coroutine r in Engine.routines.Where(r => r.owner == this && r.name == methodName)) r.stopped = true;
		}

		public void StopCoroutine(Coroutine routine) => routine.stopped = true;

		public void StopAllCoroutines() {
			foreach (Coroutine r in Engine.routines.Where(r => r.owner == this)) r.stopped = true;
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal double resumeAt;
		internal int frame;
		internal bool stopped;
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class WaitUntil {
		internal readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
	}
}
