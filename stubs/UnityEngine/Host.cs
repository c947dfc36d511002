/*
 * Stand-in for the Unity player's side of the engine: examples/Player and the tests register the
 * scenes and prefabs here, run frames, click, touch, press keys and read what was drawn and logged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public record Drawn(string Kind, Rect Rect, string Text, bool Enabled);

	public static class Host {
		public const float Step = 0.05f;
		public static List<string> Log = new List<string>();
		public static List<Drawn> Drawn = new List<Drawn>();
		public static bool QuitAsked;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static int? pending;
		internal static Vector2? click;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();

		// Forgets the last run: every object, scene, prefab, setting and log line.
		public static void Reset() {
			objects.ToList().ForEach(Object.Destroy);
			prefabs.Clear(); scenes.Clear(); routines.Clear(); Log.Clear(); Drawn.Clear(); keys.Clear(); PlayerPrefs.values.Clear();
			pending = null; click = null; QuitAsked = false; Input.touches = new Touch[0];
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
			Screen.width = 1000; Screen.height = 600;
		}

		public static void Prefab(string name, Action<GameObject> build) { prefabs[name] = new GameObject(name, build); }
		public static void Scene(string name, Action build) { scenes.Add((name, build)); }
		public static string SceneName { get { return scenes[Application.loadedLevel].name; } }

		public static void Load(int index) {
			Application.LoadLevel(index);
			LoadPending();
		}

		public static void Frame() {
			Time.realtimeSinceStartup += Step;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			var due = routines.ToArray();
			Each(null, true);
			Each("Update", true);
			foreach (var r in due)
				if (r.owner.dead || !Next(r.routine))
					routines.Remove(r);
			Each("LateUpdate", true);
			Drawn.Clear();
			GUI.skin = null; GUI.enabled = true; GUI.color = Color.white; GUI.depth = 0;
			Each("OnGUI", true);
			click = null;
			keys.Clear();
			if (pending != null)
				LoadPending();
		}

		// GUI pixels, y down; the click lasts for the next frame.
		public static void Click(float x, float y) { click = new Vector2(x, y); }

		// Clicks the middle of the last button drawn with that text.
		public static void Click(string text) {
			var r = Drawn.Last(d => d.Kind == "Button" && d.Text == text).Rect;
			Click(r.x + r.width / 2, r.y + r.height / 2);
		}

		// Screen pixels, y up; the touch is held until Release.
		public static void Touch(float x, float y, int tapCount) { Input.touches = new[] { new Touch { position = new Vector2(x, y), tapCount = tapCount } }; }
		public static void Release() { Input.touches = new Touch[0]; }
		public static void Press(KeyCode key) { keys.Add(key); }
		public static void Focus(bool focus) { Each("OnApplicationFocus", false, focus); }

		static void LoadPending() {
			int index = pending.Value;
			pending = null;
			objects.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
			Application.loadedLevel = index;
			scenes[index].build();
			Each("OnLevelWasLoaded", false, index);
		}

		// Sends a message to every behaviour, in the order the objects were made; a frame's
		// messages go to enabled ones only, each started first.
		static void Each(string message, bool frame, object arg = null) {
			foreach (var g in objects.ToArray())
				foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) {
					if (b.dead || frame && !b.enabled)
						continue;
					if (frame && !b.started) {
						b.started = true;
						Call(b, "Start");
					}
					if (message != null)
						Call(b, message, arg);
				}
		}

		// Calls the most derived method of that name, public or not; false when there is none.
		internal static bool Call(Component c, string name, object arg = null) {
			MethodInfo m = null;
			for (var t = c.GetType(); m == null && t.Assembly != typeof(Host).Assembly; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			if (m == null || c.dead)
				return m != null;
			try {
				var ps = m.GetParameters();
				if (m.Invoke(c, ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType) }) is IEnumerator routine)
					((MonoBehaviour)c).StartCoroutine(routine);
			} catch (Exception e) {
				Fail(e);
			}
			return true;
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine) {
			if (Next(routine))
				routines.Add((owner, routine));
		}

		static bool Next(IEnumerator routine) {
			try {
				return routine.MoveNext();
			} catch (Exception e) {
				Fail(e);
				return false;
			}
		}

		static void Fail(Exception e) {
			e = e.InnerException ?? e;
			Debug.Log(e.GetType().Name + " in " + e.TargetSite?.DeclaringType + "." + e.TargetSite?.Name + ": " + e.Message);
		}
	}
}
