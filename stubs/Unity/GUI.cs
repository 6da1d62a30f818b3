// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle, Screen) and for its renderer:
// what a script draws is kept as the frame's screen, for the host to print.
namespace UnityEngine {
	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + width + ", " + height + ")";
		}
	}

	public class GUIStyle {
	}

	public class GUISkin : Object {
		public Font font;
		public GUIStyle box = new GUIStyle();
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
	}

	public static class GUI {
		public delegate void WindowFunction (int id);

		static readonly GUISkin builtin = new GUISkin { name = "builtin" };
		static GUISkin current;

		// Setting null gives back the default skin, as in Unity.
		public static GUISkin skin {
			get { return current ?? builtin; }
			set { current = value; }
		}

		public static void Label (Rect position, string text) {
			PlayerLoop.screen.Add(("label", position, text));
		}

		// True for the first button with the text the host pressed in this frame; that button takes the click.
		public static bool Button (Rect position, string text) {
			PlayerLoop.screen.Add(("button", position, text));
			if (PlayerLoop.pressed != text) return false;
			PlayerLoop.pressed = null;
			return true;
		}

		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) {
			PlayerLoop.screen.Add(("window", clientRect, text));
			func(id);
			return clientRect;
		}
	}

	public static class GUILayout {
		static Rect area;

		public static void BeginArea (Rect screenRect, GUIStyle style) {
			area = screenRect;
			PlayerLoop.screen.Add(("area", screenRect, ""));
		}

		public static void Label (string text) {
			PlayerLoop.screen.Add(("label", area, text));
		}

		public static void EndArea () {
		}
	}
}
