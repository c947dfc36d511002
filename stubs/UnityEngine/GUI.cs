/*
 * Stand-in for Unity's immediate-mode GUI, screen and input: nothing is rendered; what a frame
 * draws is recorded in Host.Drawn, and a button is clicked by the host's click of that frame.
 */
namespace UnityEngine {
	public static class GUI {
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current = defaultSkin;

		public static GUISkin skin { get { return current; } set { current = value ?? defaultSkin; } }
		public static bool enabled = true;
		public static Color color;
		public static int depth;

		/// <summary>
		/// Unlike Unity's press-then-release, a click here is one point for one frame; the first
		/// enabled button over it takes the click, and later ones return false.
		/// </summary>
		public static bool Button(Rect position, string text) {
			Host.Drawn.Add(new Drawn("Button", position, text, enabled));
			if (!enabled || Host.click == null || !position.Contains(Host.click.Value))
				return false;
			Host.click = null;
			return true;
		}

		public static void Label(Rect position, string text) {
			Host.Drawn.Add(new Drawn("Label", position, text, enabled));
		}

		public static void DrawTexture(Rect position, Texture image) {
			Host.Drawn.Add(new Drawn("Texture", position, image?.name, enabled));
		}
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public enum TextAnchor { UpperCenter, MiddleCenter }

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		internal bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Screen {
		/// <summary>
		/// Settable, unlike Unity's read-only real screen size.
		/// </summary>
		public static int width = 1000, height = 600;
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public struct Touch {
		public Vector2 position;
		public int tapCount;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}
}
