// Stand-in for Unity's immediate-mode GUI. Nothing is rendered: every call of a frame is recorded
// with its absolute rect, its content (text, or the texture's name) and its style name, so that the
// host can print the screen as text. Controls answer the phone's tap and held touch.
using System.Collections.Generic;
using Num = System.Numerics;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = string.Empty;
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name ?? string.Empty }; }
	}

	public class GUISkin : Object { }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>One thing drawn in a frame: its kind, where, what and in which style.</summary>
	public sealed class GUIElement
	{
		public string kind, content, style;
		public Rect rect;
		public override string ToString()
		{
			return kind + " " + rect + " \"" + content.Replace("\n", "\\n") + "\"" + (style.Length > 0 ? " " + style : string.Empty);
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static Color color = Color.white;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static List<GUIElement> drawn = new List<GUIElement>();
		static List<Rect> windows = new List<Rect>();
		static List<Rect> lastWindows = new List<Rect>();
		static Vector2 offset;
		static bool inWindow, tapUsed, tapInWindow;

		/// <summary>What the last frame drew, in drawing order.</summary>
		public static IReadOnlyList<GUIElement> lastFrame { get; private set; } = new List<GUIElement>();

		internal static void Reset()
		{
			skin = null; color = Color.white; depth = 0; matrix = Matrix4x4.identity;
			drawn = new List<GUIElement>(); lastFrame = drawn; windows.Clear(); lastWindows.Clear();
		}

		internal static void BeginFrame()
		{
			drawn = new List<GUIElement>();
			windows = new List<Rect>();
			offset = new Vector2(0, 0);
			inWindow = tapUsed = false;
			// A tap on a window that was on screen goes to that window's controls only.
			tapInWindow = Input.tap.HasValue && lastWindows.Exists(r => r.Contains(Input.tap.Value));
		}

		internal static void EndFrame()
		{
			lastFrame = drawn;
			lastWindows = windows;
		}

		static Rect Record(string kind, Rect rect, string content, GUIStyle style)
		{
			var absolute = new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
			drawn.Add(new GUIElement { kind = kind, rect = absolute, content = content ?? string.Empty, style = style == null ? string.Empty : style.name });
			return absolute;
		}

		static string Name(Texture t) { return t ? t.name : string.Empty; }

		/// <summary>Whether this frame's tap falls on the control, and no control drawn before took it.</summary>
		static bool Tapped(Rect absolute)
		{
			if (!Input.tap.HasValue || tapUsed || inWindow != tapInWindow || !absolute.Contains(Input.tap.Value)) return false;
			tapUsed = true;
			return true;
		}

		public static void Label(Rect position, string text) { Record("Label", position, text, null); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style); }
		public static void Label(Rect position, Texture image) { Record("Label", position, Name(image), null); }
		public static void Box(Rect position, string text) { Record("Box", position, text, null); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style); }
		public static void Box(Rect position, Texture image) { Record("Box", position, Name(image), null); }
		public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, Name(image), null); }

		public static bool Button(Rect position, string text, GUIStyle style) { return Tapped(Record("Button", position, text, style)); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Tapped(Record("Button", position, Name(image), style)); }

		/// <summary>True while the held touch is on the button.</summary>
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
		{
			Rect absolute = Record("RepeatButton", position, Name(image), style);
			return Input.held.HasValue && absolute.Contains(Input.held.Value);
		}

		/// <summary>The value at the tap's x when the tap falls on the slider, else the value given, kept within the range.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			Rect absolute = Record("Slider", position, string.Empty, null);
			if (Tapped(absolute)) value = leftValue + (Input.tap.Value.x - absolute.x) / absolute.width * (rightValue - leftValue);
			value = Mathf.Clamp(value, System.Math.Min(leftValue, rightValue), System.Math.Max(leftValue, rightValue));
			drawn[drawn.Count - 1].content = value.ToString("0.00");
			return value;
		}

		/// <summary>Draws a window and runs its function with coordinates relative to the window.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, null); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image, GUIStyle style) { return Window(id, clientRect, func, Name(image), style); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Rect absolute = Record("Window", clientRect, text, style);
			windows.Add(absolute);
			Vector2 outerOffset = offset;
			bool outerInWindow = inWindow;
			offset = new Vector2(absolute.x, absolute.y);
			inWindow = true;
			try { func(id); }
			finally { offset = outerOffset; inWindow = outerInWindow; }
			return clientRect;
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns GUI.matrix by the angle about the pivot.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			var pivot = new Num.Vector3(pivotPoint.x, pivotPoint.y, 0);
			GUI.matrix = new Matrix4x4
			{
				m = GUI.matrix.m * Num.Matrix4x4.CreateTranslation(-pivot) * Num.Matrix4x4.CreateRotationZ(angle * (float)System.Math.PI / 180f) * Num.Matrix4x4.CreateTranslation(pivot)
			};
		}
	}
}
