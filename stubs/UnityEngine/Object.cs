// Stand-in for the Unity engine: objects, components and the frames that run them. A plain
// replacement written from the game's scripts, not the engine itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object equals null and tests false, as in the engine.
		public static bool operator ==(Object a, Object b) {
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj, float t = 0f) {
			Engine.destroys.Add((obj, Engine.time + t));
		}

		/// <summary>
		/// Copies original, its children and its components' fields into the running scene.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy(original);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject original) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			copy.transform.position = original.transform.position;
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					copy.components.Add(c.CopyTo(copy));
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject).transform.parent = copy.transform;
			}
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		// A template (prefab) is not in the running scene; its copies are.
		readonly bool prefab;

		public GameObject(string name = "GameObject", bool prefab = false) {
			this.name = name;
			this.prefab = prefab;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		internal bool InScene {
			get {
				Transform t = transform;
				while (t.parent != null) {
					t = t.parent;
				}
				return !t.gameObject.prefab;
			}
		}

		public T AddComponent<T>() where T : Component, new() {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType) {
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		/// <summary>
		/// Calls the named method on every script of this object, as a UI button or an animation
		/// event does.
		/// </summary>
		public void SendMessage(string methodName) {
			// When no script has a parameterless method of that name, nothing happens here,
			// whereas Unity's SendMessage logs an error by default.
			Engine.Send(this, methodName);
		}

		public static GameObject Find(string name) {
			return Engine.Live().FirstOrDefault(o => o.name == name);
		}
		/// <summary>
		/// Any tag string is accepted here, and a tag no object has gives null or an empty array,
		/// whereas Unity throws for a tag not defined in its tag list.
		/// </summary>
		public static GameObject FindWithTag(string tag) {
			return Engine.Live().FirstOrDefault(o => o.tag == tag);
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Live().Where(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal Component CopyTo(GameObject owner) {
			// A shallow copy: fields that point at the template, at its children or at an array
			// stay shared with the template, whereas Unity gives the copy its own arrays and
			// points references within the copied hierarchy at the copies.
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		Vector3 pos;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		// Children follow their parent.
		public Vector3 position {
			get { return pos; }
			set {
				Vector3 move = value - pos;
				pos = value;
				foreach (Transform child in children) {
					child.position += move;
				}
			}
		}
		public Vector3 localPosition {
			get { return parent == null ? pos : pos - parent.pos; }
			set { position = parent == null ? value : parent.pos + value; }
		}
		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		/// <summary>
		/// These are fixed world directions here, whatever the rotation is, whereas Unity turns up
		/// and right by the transform's rotation.
		/// </summary>
		public Vector3 up { get { return new Vector3(0, 1, 0); } }
		public Vector3 right { get { return new Vector3(1, 0, 0); } }

		public void Translate(Vector3 translation) {
			position += translation;
		}
	}

	/// <summary>
	/// The engine's frames, for the host to run: each is Time.deltaTime long.
	/// </summary>
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		internal static double time;
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Live() {
			return objects.Where(o => o.InScene);
		}

		public static void Frame() {
			List<GameObject> live = Live().ToList();
			foreach (MonoBehaviour b in live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			Send(live, "FixedUpdate");
			Physics2D.Step(live);
			Send(live, "Update");
			Send(live, "LateUpdate");
			foreach (Renderer r in live.SelectMany(o => o.components.OfType<Renderer>())) {
				bool visible = r.isVisible;
				if (r.seen && !visible) {
					Send(r.gameObject, "OnBecameInvisible");
				}
				r.seen = visible;
			}
			time += Time.deltaTime;
			foreach (var due in destroys.Where(d => d.at <= time + 1e-6).ToList()) {
				destroys.Remove(due);
				Remove(due.obj);
			}
			Input.EndFrame();
			if (SceneManager.pending != null) {
				objects.ToList().ForEach(Remove);
				destroys.Clear();
				SceneManager.Activate();
			}
		}

		static void Remove(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject g) {
				objects.Remove(g);
				g.components.ForEach(c => c.destroyed = true);
				g.transform.children.ToList().ForEach(c => Remove(c.gameObject));
				g.transform.parent = null;
			} else if (obj is Component c && c.gameObject != null) {
				c.gameObject.components.Remove(c);
			}
		}

		static void Send(List<GameObject> live, string message) {
			foreach (GameObject o in live) {
				Send(o, message);
			}
		}

		internal static void Send(GameObject o, string message, params object[] args) {
			// Scripts get the message whether or not enabled is true, whereas Unity skips Update,
			// FixedUpdate and LateUpdate on disabled scripts.
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) {
				Call(b, message, args);
			}
		}

		// Messages go by name to the most derived method, public or private.
		static void Call(MonoBehaviour target, string name, params object[] args) {
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo method)) {
				for (Type t = type; method == null && t != null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				}
				methods[(type, name)] = method;
			}
			try {
				method?.Invoke(target, args);
			} catch (TargetInvocationException e) {
				// The engine logs a script's exception and goes on with the frame.
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
