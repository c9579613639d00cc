// Stand-in for the Unity engine's immediate-mode GUI: draws nothing; a button answers true once
// for a label the host clicked.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown, MouseUp, MouseDrag, KeyDown, KeyUp, Repaint = 7, Layout = 8, Used = 12 }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Event
	{
		public static Event current { get; } = new Event();
		public EventType type => EventType.Repaint;
		public KeyCode keyCode => KeyCode.None;
		public Vector2 mousePosition => Vector2.zero;
		public void Use() { }
	}
	public class GUIContent
	{
		public string text; public Texture image; public string tooltip;
		public GUIContent() { }
		public GUIContent(string t) { text = t; }
		public GUIContent(Texture i) { image = i; }
		public GUIContent(string t, Texture i) { text = t; image = i; }
	}
	public class GUIStyleState { public Color textColor; public Texture2D background; }
	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle o) { }
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize; public FontStyle fontStyle; public TextAnchor alignment; public bool wordWrap;
		public Font font;
	}
	public class Font : Object { }
	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), window = new GUIStyle();
		public Font font;
	}
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static readonly HashSet<string> clicked = new HashSet<string>();
		/// The host clicks a GUI button by its label: the next frame's OnGUI sees it.
		public static void Click(string label) => clicked.Add(label);
		static bool Hit(string label) => label != null && clicked.Remove(label);
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin { get; set; } = new GUISkin();
		public static string tooltip { get; set; } = "";
		public static void Label(Rect r, string t) { }
		public static void Label(Rect r, string t, GUIStyle s) { }
		public static void Label(Rect r, Texture t) { }
		public static void Box(Rect r, string t) { }
		public static void Box(Rect r, string t, GUIStyle s) { }
		public static void Box(Rect r, Texture t) { }
		public static bool Button(Rect r, string t) => Hit(t);
		public static bool Button(Rect r, string t, GUIStyle s) => Hit(t);
		public static bool Button(Rect r, GUIContent c) => Hit(c?.text);
		public static bool Button(Rect r, Texture t) => false;
		public static bool RepeatButton(Rect r, string t) => Hit(t);
		public static bool Toggle(Rect r, bool v, string t) => Hit(t) ? !v : v;
		public static string TextField(Rect r, string t) => t;
		public static string TextField(Rect r, string t, int max) => t;
		public static string TextArea(Rect r, string t) => t;
		public static string PasswordField(Rect r, string t, char mask) => t;
		public static float HorizontalSlider(Rect r, float v, float a, float b) => v;
		public static float VerticalSlider(Rect r, float v, float a, float b) => v;
		public static void DrawTexture(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) { }
		public static void BeginGroup(Rect r) { }
		public static void EndGroup() { }
		public static void FocusControl(string n) { }
		public static void SetNextControlName(string n) { }
	}
	public static class GUILayout
	{
		static bool Hit(string t) => t != null && GUI.clicked.Remove(t);
		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();
		public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption();
		public static GUILayoutOption MinWidth(float w) => new GUILayoutOption();
		public static GUILayoutOption MaxHeight(float h) => new GUILayoutOption();
		public static GUILayoutOption MinHeight(float h) => new GUILayoutOption();
		public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();
		public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption();
		public static void Label(string t, params GUILayoutOption[] o) { }
		public static void Label(string t, GUIStyle s, params GUILayoutOption[] o) { }
		public static void Label(Texture t, params GUILayoutOption[] o) { }
		public static void Box(string t, params GUILayoutOption[] o) { }
		public static void Box(string t, GUIStyle s, params GUILayoutOption[] o) { }
		public static void Box(Texture t, params GUILayoutOption[] o) { }
		public static bool Button(string t, params GUILayoutOption[] o) => Hit(t);
		public static bool Button(string t, GUIStyle s, params GUILayoutOption[] o) => Hit(t);
		public static bool Button(GUIContent c, params GUILayoutOption[] o) => Hit(c?.text);
		public static bool Button(Texture t, params GUILayoutOption[] o) => false;
		public static bool RepeatButton(string t, params GUILayoutOption[] o) => Hit(t);
		public static bool Toggle(bool v, string t, params GUILayoutOption[] o) => Hit(t) ? !v : v;
		public static string TextField(string t, params GUILayoutOption[] o) => t;
		public static string TextField(string t, int max, params GUILayoutOption[] o) => t;
		public static string TextArea(string t, params GUILayoutOption[] o) => t;
		public static float HorizontalSlider(float v, float a, float b, params GUILayoutOption[] o) => v;
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, string t) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void BeginHorizontal(GUIStyle s, params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void BeginVertical(GUIStyle s, params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static Vector2 BeginScrollView(Vector2 p, params GUILayoutOption[] o) => p;
		public static void EndScrollView() { }
		public static void Space(float s) { }
		public static void FlexibleSpace() { }
	}
	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }
	}
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawCube(Vector3 c, Vector3 s) { }
		public static void DrawSphere(Vector3 c, float r) { }
	}
}
