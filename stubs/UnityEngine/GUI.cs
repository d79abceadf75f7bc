// A stand-in for the game engine's immediate-mode GUI: nothing is rendered; each call is recorded
// with its screen rect, and a click or a held touch from the host answers the buttons under it.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public class Texture2D : Object {
		public Texture2D(int width, int height) { }
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIStyle {
		public TextAnchor alignment;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { alignment = other.alignment; }
	}

	public class GUIText : Behaviour {
		public string text;
		public int fontSize;
		public Color color = Color.white;
	}

	/// <summary>One thing drawn in the last frame: its kind, its rect on screen, its text or texture name.</summary>
	public class Drawn {
		public string kind;
		public Rect rect;
		public string text;

		public override string ToString() { return kind + " " + rect + " " + text; }
	}

	public static class GUI {
		public static Color color = Color.white;
		internal static List<Drawn> drawn = new List<Drawn>();
		internal static Vector3? click, touch;
		static readonly Stack<Vector3> groups = new Stack<Vector3>();
		internal static float layoutY;

		internal static void BeginFrame() {
			drawn = new List<Drawn>();
			groups.Clear();
			layoutY = 0;
		}

		internal static Rect Record(string kind, Rect r, string text) {
			if (groups.Count > 0) {
				r.x += groups.Peek().x;
				r.y += groups.Peek().y;
			}
			drawn.Add(new Drawn { kind = kind, rect = r, text = text });
			return r;
		}

		static string Name(Texture2D image) { return image == null ? "" : image.name; }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }
		public static bool Button(Rect position, Texture2D image, GUIStyle style) { return Button(position, Name(image), style); }

		/// <summary>True for the first button under this frame's click.</summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			Rect r = Record("Button", position, text);
			if (click == null || !r.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		/// <summary>True each frame while a touch is held on it.</summary>
		public static bool RepeatButton(Rect position, Texture2D image, GUIStyle style) {
			Rect r = Record("RepeatButton", position, Name(image));
			return touch != null && r.Contains(touch.Value);
		}

		public static void DrawTexture(Rect position, Texture2D image) { Record("Texture", position, Name(image)); }
		public static void Label(Rect position, string text) { Label(position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(color.r == 0 && color.g == 0 && color.b == 0 ? "Shadow" : "Label", position, text); }
		public static void Box(Rect position, string text) { Record("Box", position, text); }

		public static void BeginGroup(Rect position) {
			Rect r = Record("Group", position, "");
			groups.Push(new Vector3(r.x, r.y, 0));
		}

		public static void EndGroup() { groups.Pop(); }
	}

	public static class GUILayout {
		/// <summary>Laid out top-down from the screen's top left.</summary>
		public static void Label(string text, GUIStyle style) {
			GUI.Record("Label", new Rect(0, GUI.layoutY, Screen.width, 20), text);
			GUI.layoutY += 20;
		}
	}
}
