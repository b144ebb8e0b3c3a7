// Stand-in for the Unity engine: game objects and their components, transforms, behaviours with
// their invokes, animation time, audio, renderers, textures, resources and the player loop.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object { public string name; }

	public class GameObject : Object
	{
		public List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public enum Space { World }

	public class Transform : Component
	{
		/// <summary>
		/// Setting parent only stores the field and keeps the local values, unlike Unity, whose
		/// parent setter keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }

		public void Rotate(Vector3 eulers, Space relativeTo) { rotation = Quaternion.Euler(eulers) * rotation; }
		public void Translate(float x, float y, float z) { localPosition = localPosition + localRotation * new Vector3(x, y, z); }
	}

	public class MonoBehaviour : Component
	{
		class Pending { public string method; public float time, rate; }
		List<Pending> invokes = new List<Pending>();
		internal bool started;

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Pending { method = methodName, time = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke(string methodName) { invokes.RemoveAll(p => p.method == methodName); }

		internal void Call(string method)
		{
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, null);
		}

		// Runs the invokes that are due, the earliest first; a repeating one comes again after its rate.
		internal void RunInvokes()
		{
			Pending due;
			while ((due = invokes.Where(p => p.time <= Time.time).OrderBy(p => p.time).FirstOrDefault()) != null) {
				if (due.rate > 0) due.time += due.rate; else invokes.Remove(due);
				Call(due.method);
			}
		}
	}

	public class AnimationState { public string name; public float speed = 1, time, length; }

	// States play once: a state stops when its time reaches its length.
	public class Animation : Component
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState playing;
		public bool isPlaying { get { return playing != null; } }
		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(string name, float length) { states[name] = new AnimationState { name = name, length = length }; }
		public void Play(string animation) { playing = states[animation]; playing.time = 0; }
		public void Rewind(string animation) { states[animation].time = 0; }

		internal void Advance(float deltaTime)
		{
			if (playing == null) return;
			playing.time += deltaTime * playing.speed;
			if (playing.time >= playing.length) playing = null;
		}
	}

	public class AudioSource : Component
	{
		/// <summary>
		/// A plain flag that stays true until Stop, unlike Unity, where isPlaying is read-only and
		/// turns false when the clip ends.
		/// </summary>
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component { public bool enabled = true; }

	/// <summary>
	/// Set by hand, unlike Unity, which finds the first enabled camera tagged MainCamera.
	/// </summary>
	public class Camera : Component { public static Camera main; }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public static class Resources
	{
		// Reads the PNG at Resources/<path>.png beside the build: a texture of its size, named after it.
		public static Object Load(string path, Type systemTypeInstance)
		{
			// The type argument is ignored and only a PNG file beside the build is read, unlike
			// Unity, which loads an asset of that type from the build's resources.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] png = File.ReadAllBytes(file);
			Texture2D texture = new Texture2D(BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
			texture.name = Path.GetFileNameWithoutExtension(file);
			return texture;
		}
	}

	// The player's loop: one call a frame.
	public static class PlayerLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();

		// Begins again with an empty scene, time 0 and no input.
		public static void Reset()
		{
			objects.Clear();
			Time.time = 0;
			Input.Clear();
			Camera.main = null;
			Application.quitRequested = false;
		}

		// Runs one frame with the input that is set and the given events, then clears the input.
		public static void Frame(float deltaTime, params Event[] events)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			for (int i = 0; i < Input.touches.Length; i++) Input.touches[i].deltaTime = deltaTime;
			GUI.drawn.Clear();
			List<MonoBehaviour> behaviours = Components<MonoBehaviour>();
			foreach (MonoBehaviour b in behaviours) if (!b.started) { b.started = true; b.Call("Start"); }
			foreach (MonoBehaviour b in behaviours) b.Call("Update");
			foreach (MonoBehaviour b in behaviours) b.RunInvokes();
			foreach (Animation a in Components<Animation>()) a.Advance(deltaTime);
			List<Event> all = new List<Event>(events);
			// Only one Layout event leads the frame, unlike Unity, which sends a Layout before
			// each input event as well.
			all.Insert(0, new Event { type = EventType.Layout });
			all.Add(new Event { type = EventType.Repaint });
			foreach (Event e in all) {
				Event.current = e;
				foreach (MonoBehaviour b in behaviours) b.Call("OnGUI");
			}
			Input.Clear();
		}

		static List<T> Components<T>() { return objects.SelectMany(o => o.components).OfType<T>().ToList(); }
	}
}
