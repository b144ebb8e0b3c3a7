// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn. On the Repaint event each
// control is recorded with its rect on the screen, and a button answers a mouse-up inside it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState { public Texture2D background; }

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public class GUISkin { }

	public enum ScaleMode { StretchToFill }

	public static class GUI
	{
		public class Control { public string kind, texture; public Rect rect; }
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static List<Control> drawn = new List<Control>();
		static Stack<Vector2> origins = new Stack<Vector2>();
		static Vector2 origin;

		// Controls between a Push and its Pop are placed inside the rect, moved back by the scroll.
		internal static void Push(Rect rect, Vector2 scroll)
		{
			origins.Push(origin);
			origin = new Vector2(origin.x + rect.x - scroll.x, origin.y + rect.y - scroll.y);
		}
		internal static void Pop() { origin = origins.Pop(); }

		static bool Draw(string kind, Texture2D image, Rect rect)
		{
			Rect r = new Rect(rect.x + origin.x, rect.y + origin.y, rect.width, rect.height);
			Event e = Event.current;
			if (e.type == EventType.Repaint) drawn.Add(new Control { kind = kind, texture = image == null ? "-" : image.name, rect = r });
			Vector2 p = e.mousePosition;
			if (kind != "Button" || e.type != EventType.MouseUp || p.x < r.x || p.y < r.y || p.x >= r.xMax || p.y >= r.y + r.height) return false;
			e.Use();
			return true;
		}

		public static void Label(Rect position, Texture2D image) { Draw("Label", image, position); }
		public static void Box(Rect position, string text) { Draw("Box", null, position); }
		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Draw("Texture", image, position); }
		public static bool Button(Rect position, Texture2D image) { return Draw("Button", image, position); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Draw("Button", style.normal.background, position); }

		// Runs the window's function at once, inside the window's rect.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Draw("Window", null, clientRect);
			Push(clientRect, Vector2.zero);
			func(id);
			Pop();
			return clientRect;
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar)
		{
			scrollPosition.x = Math.Clamp(scrollPosition.x, 0, viewRect.width - position.width);
			Push(position, scrollPosition);
			return scrollPosition;
		}
		public static void EndScrollView() { Pop(); }
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { GUI.Push(screenRect, Vector2.zero); }
		public static void EndArea() { GUI.Pop(); }
	}
}
