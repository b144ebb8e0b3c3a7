/*
 * Builds the scene in code and runs it one frame at a time from text commands. The constructor
 * resets the shared PlayerLoop and fixes the screen at 800 by 480 on Android. It wires a
 * three-transform camera rig, the touch, mouse and menu behaviours, a body with twenty clips, six
 * face renderers, an audio node and blank textures into the menu's fields. Each command either
 * fills the Input state or builds GUI events, then calls Frame, which takes deltaTime from the
 * clock and runs one PlayerLoop frame that clears the input afterwards. Show then reads back what
 * that frame drew and the state it left.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The Unity player's part: the scene that the scripts expect, built in code with blank placeholders
// for the art, and the frames, run with the input that text commands give.
public class Scene
{
	public Transform hRot, vRot, zoom;
	public GUITouchScroll menu;
	public Animation animation;
	public AudioSource music;
	public Renderer[] faces = new Renderer[6];
	Func<float> clock;	// gives each frame's deltaTime

	public Scene(Func<float> clock)
	{
		this.clock = clock;
		// Reset must come first: every GameObject registers itself in PlayerLoop.objects as it is
		// made, so a reset after the objects below would drop the whole scene.
		PlayerLoop.Reset();
		Screen.width = 800;
		Screen.height = 480;
		Application.platform = RuntimePlatform.Android;

		// HRot holds VRot, which holds Zoom, which holds the camera; the turns and zoom land on
		// these three, and Show reports their local values.
		hRot = new GameObject("HRot").transform;
		vRot = Child("VRot", hRot);
		zoom = Child("Zoom", vRot);
		GameObject cameraObject = Child("Main Camera", zoom).gameObject;
		Camera.main = cameraObject.AddComponent<Camera>();
		TouchBehaviour2 touch = cameraObject.AddComponent<TouchBehaviour2>();
		MouseBehaviour2 mouse = cameraObject.AddComponent<MouseBehaviour2>();
		// Both input behaviours get the same three transforms, so touches and mouse drags act on
		// one rig.
		touch.dummyHRot = mouse.dummyHRot = hRot;
		touch.dummyVRot = mouse.dummyVRot = vRot;
		touch.dummyZoom = mouse.dummyZoom = zoom;
		menu = cameraObject.AddComponent<GUITouchScroll>();

		GameObject body = new GameObject("Body");
		animation = body.AddComponent<Animation>();
		// motion0 lasts 100 seconds and the others 10; states play once, so a clip stops by itself
		// after that much speed-scaled time.
		for (int i = 0; i < 20; i++) animation.AddClip("motion" + i, i == 0 ? 100 : 10);
		menu.animNode = body.transform;
		menu.objBodyModel = body;
		// The array takes its length from faces, so objFaceModels[i] and faces[i] belong to the
		// same object.
		menu.objFaceModels = new GameObject[faces.Length];
		for (int i = 0; i < faces.Length; i++) {
			menu.objFaceModels[i] = new GameObject("face" + i);
			faces[i] = menu.objFaceModels[i].AddComponent<Renderer>();
		}
		menu.audioNode = new GameObject("Audio");
		music = menu.audioNode.AddComponent<AudioSource>();

		// Names carry the index, e.g. num0 to num10; the tests read the score's digits back out of
		// the white texture names.
		menu.numberTextures = Textures("num", 11, 32, 32);
		menu.numberWhiteTextures = Textures("white", 10, 32, 48);
		menu.fpsTexture = Texture("fpsTexture", 64, 32);
		menu.scoreTexture = Texture("scoreTexture", 128, 48);
		menu.btnReTry = Texture("btnReTry", 128, 64);
		menu.btnTopPage = Texture("btnTopPage", 128, 64);
		menu.backgroundTex = Texture("backgroundTex", 800, 64);
		menu.fullBtnTex = Textures("fullBtnTex", 2, 64, 64);
		menu.fullBtnTexAct = Textures("fullBtnTexAct", 2, 64, 64);
		menu.signalBtnTex = Textures("signalBtnTex", 2, 64, 64);
		menu.signalBtnTexAct = Textures("signalBtnTexAct", 2, 64, 64);
		menu.cancelBtnTex = Texture("cancelBtnTex", 64, 64);
		menu.cancelBtnTexAct = Texture("cancelBtnTexAct", 64, 64);
		menu.styleExitBtn = new GUIStyle();
		menu.styleExitBtn.normal.background = Texture("exitBtn", 64, 64);
		menu.optionsSkin = new GUISkin();
	}

	/// <summary>
	/// Only the parent field is set, so the child keeps its default local position and rotation.
	/// </summary>
	static Transform Child(string name, Transform parent)
	{
		Transform child = new GameObject(name).transform;
		child.parent = parent;
		return child;
	}

	// A blank texture of that name.
	static Texture2D Texture(string name, int width, int height)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	// Blank textures named name0, name1 …
	static Texture2D[] Textures(string name, int count, int width, int height)
	{
		Texture2D[] textures = new Texture2D[count];
		for (int i = 0; i < count; i++) textures[i] = Texture(name + i, width, height);
		return textures;
	}

	/// <summary>
	/// Returns the deltaTime it used so callers can add up elapsed time; the events run between the
	/// Layout and Repaint events that the loop adds.
	/// </summary>
	public float Frame(params Event[] events)
	{
		float deltaTime = clock();
		PlayerLoop.Frame(deltaTime, events);
		return deltaTime;
	}

	// Runs one command: wait, click, touch, drag, key or show.
	public void Command(string line)
	{
		// Every word after the first becomes a number, with 0 for a word that does not parse, so
		// "click 700 400" gives n = {700, 400}.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
		switch (w[0]) {
		case "wait":
			// Runs whole frames until their deltaTimes reach n[0]; with a 1/32 clock, "wait 0.1"
			// runs 4 frames, ending at 0.125 s.
			for (float t = 0; t < n[0]; ) t += Frame();
			break;
		case "click":
			Vector2 point = new Vector2(n[0], n[1]);
			// A click is a MouseDown and a MouseUp at one point in a single frame; a GUI button
			// answers the MouseUp inside its rect.
			Frame(new Event { type = EventType.MouseDown, mousePosition = point }, new Event { type = EventType.MouseUp, mousePosition = point });
			break;
		case "touch":
			// n also holds the phase word as 0, so after it come four numbers a finger: x, y, dx,
			// dy. "touch moved 300 300 -20 0 500 300 20 0" gives (9 - 1) / 4 = 2 touches.
			Input.touches = new Touch[(n.Length - 1) / 4];
			for (int i = 0; i < Input.touches.Length; i++) {
				// A finger that did not move is stationary, as on the device.
				string phase = w[1] == "moved" && n[3 + 4 * i] == 0 && n[4 + 4 * i] == 0 ? "stationary" : w[1];
				Input.touches[i] = new Touch { phase = Enum.Parse<TouchPhase>(phase, true), position = new Vector2(n[1 + 4 * i], n[2 + 4 * i]), deltaPosition = new Vector2(n[3 + 4 * i], n[4 + 4 * i]) };
			}
			Frame();
			break;
		case "drag":
			// The first number is the button, e.g. 1 for a right drag; the next two become this
			// frame's Mouse X and Mouse Y axes.
			int button = (int)n[0];
			Input.mouseButtons.Add(button);
			Input.axes["Mouse X"] = n[1];
			Input.axes["Mouse Y"] = n[2];
			Frame(new Event { type = EventType.MouseDrag, button = button });
			break;
		case "key":
			// The key name matches a KeyCode in any case; it is held for one frame only, since the
			// loop clears input afterwards.
			Input.keys.Add(Enum.Parse<KeyCode>(w[1], true));
			Frame();
			break;
		case "show":
			Console.Write(Show());
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	// The last frame: each control drawn, then the clip playing, the music, the faces and the camera rig.
	public string Show()
	{
		string text = "";
		// One line for each control recorded in the last Repaint: kind, texture name ("-" for
		// none), position and size.
		foreach (GUI.Control c in GUI.drawn) text += c.kind + " " + c.texture + " " + c.rect.x + "," + c.rect.y + " " + c.rect.width + "x" + c.rect.height + "\n";
		AnimationState state = animation.playing;
		// A summary line follows: the playing clip and its speed or "none", music on or off, the
		// enabled faces, both rotations as quaternion components and the zoom distance.
		return text + (state == null ? "none" : state.name + " x" + state.speed) + ", music " + (music.isPlaying ? "on" : "off")
			+ ", faces " + Faces() + ", HRot " + Angles(hRot.localRotation) + ", VRot " + Angles(vRot.localRotation) + ", zoom " + zoom.localPosition.z + "\n";
	}

	/// <summary>
	/// Indices of the enabled face renderers, e.g. "1,5", or an empty string when none is enabled.
	/// </summary>
	public string Faces() { return string.Join(",", Enumerable.Range(0, faces.Length).Where(i => faces[i].enabled)); }

	/// <summary>
	/// Each component is printed with at most three decimals, so identity prints (0, 0, 0, 1).
	/// </summary>
	static string Angles(Quaternion q) { return "(" + q.x.ToString("0.###") + ", " + q.y.ToString("0.###") + ", " + q.z.ToString("0.###") + ", " + q.w.ToString("0.###") + ")"; }
}
