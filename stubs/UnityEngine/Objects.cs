/*
 * Stand-in for Unity's engine, no renderer and no physics: objects, components and assets, with
 * only the members that the game's scripts call. A destroyed object compares equal to null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool dead;

		public static bool operator ==(Object a, Object b) {
			bool noA = (object)a == null || a.dead, noB = (object)b == null || b.dead;
			return noA || noB ? noA && noB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Takes effect at once, unlike Unity, which destroys after the current Update loop; a
		/// GameObject also marks its components dead and leaves the live list.
		/// </summary>
		public static void Destroy(Object o) {
			o.dead = true;
			if (o is GameObject g) {
				Host.objects.Remove(g);
				g.components.ForEach(c => c.dead = true);
			} else {
				((Component)o).gameObject.components.Remove((Component)o);
			}
		}

		public static void DontDestroyOnLoad(Object o) {
			((o as GameObject) ?? ((Component)o).gameObject).kept = true;
		}

		public static Object Instantiate(Object original) {
			return Instantiate(original, Vector3.zero, Quaternion.identity);
		}

		// Builds a new live object from a prefab that the host registered.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var prefab = (GameObject)original;
			// Unlike Unity, which copies the original, this reruns the prefab's registered build
			// on a fresh object; anything but a host prefab fails the cast or has no build.
			var g = new GameObject(prefab.name + "(Clone)");
			g.transform.position = position;
			prefab.build(g);
			return g;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal Action<GameObject> build;
		internal bool kept;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) : this(name, null) {
			Host.objects.Add(this);
		}

		internal GameObject(string name, Action<GameObject> build) {
			this.name = name;
			this.build = build;
			transform = new Transform { gameObject = this };
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			Host.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : class {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find(string name) {
			// Returns the earliest made live object with exactly this name; Unity's Find also
			// reads slash-separated paths.
			return Host.objects.FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Host.objects.Where(g => g.tag == tag).ToArray();
		}

		public void SendMessage(string methodName, object value = null) {
			bool received = false;
			foreach (var c in components.ToArray())
				received |= Host.Call(c, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : class {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Host.Run(this, routine);
		}

		public void StartCoroutine(string methodName) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	// World position and rotation only; a parent is a plain reference.
	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public Transform parent;

		public void LookAt(Transform target) {
			var d = target.position - position;
			float degrees = 180 / MathF.PI;
			eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * degrees, MathF.Atan2(d.x, d.z) * degrees, 0);
		}
	}

	public class AudioSource : Behaviour {
		public float volume = 1;

		public void PlayOneShot(AudioClip clip) {
			Debug.Log("PlayOneShot " + clip.name);
		}
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Material {
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string name, Vector2 offset) { offsets[name] = offset; }
		public Vector2 GetTextureOffset(string name) { return offsets.GetValueOrDefault(name); }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class HideInInspectorAttribute : Attribute { }
}
