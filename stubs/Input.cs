// Stand-in for the Unity engine: input, events, time, screen and application, as the scripts read them.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum KeyCode { Escape, Home }
	public enum EventType { MouseDown, MouseUp, MouseDrag, Layout, Repaint, Used }
	public enum RuntimePlatform { Android, IPhonePlayer }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	// The frame's input: the player sets it before a frame, and the frame clears it.
	public static class Input
	{
		public static Touch[] touches;
		public static HashSet<int> mouseButtons = new HashSet<int>();
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		/// <summary>
		/// Throws while touches is still null, before the first Clear; Unity gives 0 then.
		/// </summary>
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static float GetAxis(string axisName) { return axes[axisName]; }

		internal static void Clear()
		{
			touches = new Touch[0];
			mouseButtons.Clear();
			keys.Clear();
			axes["Mouse X"] = axes["Mouse Y"] = 0;
		}
	}

	public class Event
	{
		public static Event current;
		public EventType type;
		public int button;
		public Vector2 mousePosition;
		public void Use() { type = EventType.Used; }
	}

	public static class Time { public static float time, deltaTime, timeScale = 1; }

	public static class Screen { public static int width, height, sleepTimeout; }

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static bool quitRequested;
		/// <summary>
		/// Only sets the flag that the program's input loop checks; Unity's Quit closes the player
		/// itself.
		/// </summary>
		public static void Quit() { quitRequested = true; }
	}
}
