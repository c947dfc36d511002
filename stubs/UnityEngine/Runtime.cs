/*
 * Stand-in for Unity's time, application, settings, assets, log, downloads and Android bridge:
 * the log is Host.Log, settings live in memory for the run, and a missing
 * texture, sound or skin is a blank placeholder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine {
	public static class Time {
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return Host.scenes.Count; } }

		// Carried out at the end of the frame.
		public static void LoadLevel(int index) { Host.pending = index; }
		public static void LoadLevel(string name) { Host.pending = Host.scenes.FindIndex(s => s.name == name); }

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		public static void Quit() {
			Host.QuitAsked = true;
			Debug.Log("Quit");
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) { return values.GetValueOrDefault(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			if (Host.prefabs.TryGetValue(path, out var prefab))
				return prefab;
			if (systemTypeInstance == typeof(GameObject))
				return null;
			var placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
			placeholder.name = path;
			return placeholder;
		}
	}

	public static class Debug {
		public static void Log(object message) { Host.Log.Add(message + string.Empty); }
	}

	// Downloads in its constructor; a coroutine that yields it resumes the next frame.
	public class WWW {
		public string text = string.Empty, error;
		public Texture2D texture;

		public WWW(string url) {
			try {
				var bytes = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : new HttpClient().GetByteArrayAsync(url).GetAwaiter().GetResult();
				text = Encoding.UTF8.GetString(bytes);
			} catch (Exception e) {
				error = e.Message;
			}
			texture = new Texture2D { name = Path.GetFileNameWithoutExtension(url) };
		}
	}

	// Stand-in for the device's Java side: a call only writes "Android: CLASS.FIELD.METHOD()" to the log.
	public class AndroidJavaObject : IDisposable {
		readonly string path;

		internal AndroidJavaObject(string path) { this.path = path; }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(path + "." + fieldName); }
		public void CallStatic(string methodName, params object[] args) { Debug.Log("Android: " + path + "." + methodName + "()"); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}
}
