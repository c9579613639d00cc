// Stand-in for the Unity engine's immediate-mode GUI: draws nothing; a button answers true once
// for a label the host clicked.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object { }
	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static readonly HashSet<string> clicked = new HashSet<string>();
		/// The host clicks a GUI button by its label: the next frame's OnGUI sees it.
		public static void Click(string label) => clicked.Add(label);
		static bool Hit(string label) => label != null && clicked.Remove(label);
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static string tooltip { get; set; } = "";
		public static void Box(Rect r, string t) { }
		public static bool Button(Rect r, string t) => Hit(t);
		public static void DrawTexture(Rect r, Texture t) { }
	}
	public static class GUILayout
	{
		static bool Hit(string t) => t != null && GUI.clicked.Remove(t);
		public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption();
		public static void Box(string t, params GUILayoutOption[] o) { }
		public static bool Button(string t, params GUILayoutOption[] o) => Hit(t);
		public static void BeginArea(Rect r) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void EndVertical() { }
	}
	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot) { }
	}
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 a, Vector3 b) { }
	}
}
