/*
 * Checks the app's behaviour end to end through the example's Scene. Each test gets a new Scene
 * with a fixed clock of 1/32 second a frame and drives it with the same text commands that Program
 * reads from standard input. The tests then inspect what the last frame drew, or the state of the
 * rig, the clips, the music and the faces. Because Scene's constructor resets the shared
 * PlayerLoop, each test starts at time 0 with no earlier objects or input. Drawn filters the
 * recorded controls by kind, and Yaw turns HRot's rotation back into degrees.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The app's jobs through the example's scene, 32 frames a second.
public class AppTests
{
	/// <summary>
	/// A fixed step makes runs repeatable: 1/32 adds up exactly in floats, so "wait 1" is exactly
	/// 32 frames.
	/// </summary>
	Scene scene = new Scene(() => 1 / 32f);

	void Run(params string[] commands) { foreach (string c in commands) scene.Command(c); }
	/// <summary>
	/// Texture names of the last Repaint's controls of one kind, in draw order; empty when none of
	/// that kind was drawn.
	/// </summary>
	string Drawn(string kind) { return string.Join(" ", GUI.drawn.Where(c => c.kind == kind).Select(c => c.texture)); }
	/// <summary>
	/// For a turn about y alone, y is the sine of half the angle, so 2·asin(y) in degrees is the
	/// yaw; y = -0.1305 gives about -15.
	/// </summary>
	float Yaw() { return 2 * (float)Math.Asin(scene.hRot.localRotation.y) * 180 / Mathf.PI; }

	[Fact]
	public void StartDrawsTheMenuAndPlaysMotion1()
	{
		scene.Frame();
		Assert.Equal("fullBtnTex0 signalBtnTex0 btn00 btn01 btn02 btn03 btn04 btn05 btn06 exitBtn", Drawn("Button"));
		Assert.Equal(128, GUI.drawn.First(c => c.texture == "btn00").rect.width);
		Assert.Equal("motion1", scene.animation.playing.name);
		Assert.Equal(1, scene.animation.playing.speed);
	}

	[Fact]
	public void FpsMeterShowsTheFrameRate()
	{
		Run("wait 0.6");
		// 0.6 s takes 20 frames at 1/32 s, and the meter then reads 32 frames a second; the labels
		// are in draw order.
		Assert.Equal("num3 num2 num10 num0 num0 fpsTexture", Drawn("Label"));
	}

	[Fact]
	public void MenuButtonPlaysItsMotion()
	{
		// Set before the first frame; at this scroll the visible buttons are btn13 to btn19, and x
		// 700 hits the last one.
		scene.menu.scrollPosition.x = 1760;
		Run("wait 0.1", "click 700 400");
		Assert.Equal("fullBtnTex0 signalBtnTex0 btn13 btn14 btn15 btn16 btn17 btn18 btn19 exitBtn", Drawn("Button"));
		Assert.Equal("motion19", scene.animation.playing.name);
		Assert.Equal(1, scene.animation.playing.speed);
	}

	[Fact]
	public void TouchScrollsTheMenuAndAFlickGoesOn()
	{
		// Touch y counts from the bottom: a finger at y 60 moving -100 scrolls the menu 100 the
		// other way and leaves the camera unturned.
		Run("wait 0.1", "touch moved 400 60 -100 0");
		Assert.Equal(100, scene.menu.scrollPosition.x);
		// After the finger lifts, the menu coasts on past 130 and then stops, so the second "wait
		// 1" changes nothing.
		Run("touch moved 400 60 -30 0", "touch stationary 400 60 0 0", "touch ended 400 60 0 0", "wait 0.1");
		float coasting = scene.menu.scrollPosition.x;
		Run("wait 1");
		float stopped = scene.menu.scrollPosition.x;
		Run("wait 1");
		Assert.True(coasting > 130 && stopped > coasting);
		Assert.Equal(stopped, scene.menu.scrollPosition.x);
		Assert.Equal(0, scene.hRot.localRotation.y);
	}

	[Fact]
	public void WalkStopButtonPausesAndResumesTheMotion()
	{
		// The top-left button toggles motion1's speed between 0 and 1.
		Run("click 32 32");
		Assert.Equal(0, scene.animation["motion1"].speed);
		Run("click 32 32");
		Assert.Equal(1, scene.animation["motion1"].speed);
	}

	[Fact]
	public void FullScreenButtonSlidesTheMenuAwayAndBack()
	{
		Run("click 768 320", "wait 1");
		// Hidden, the menu's buttons sit at y 480, the screen's bottom edge; shown again, they are
		// back at 352, 128 above it.
		Assert.Equal(480, GUI.drawn.First(c => c.texture == "btn00").rect.y);
		Run("touch moved 400 100 50 0");
		float yaw = Yaw();
		Assert.NotEqual(0, yaw);
		// With the menu back, the same touch at y 100 lands on it and turns nothing, so the yaw
		// stays.
		Run("click 768 448", "wait 1", "touch moved 400 100 50 0");
		Assert.Equal(352, GUI.drawn.First(c => c.texture == "btn00").rect.y);
		Assert.Equal(yaw, Yaw());
	}

	// Frames until the score shows: its white digits read that count.
	void AssertScoreCountsFrames()
	{
		int frames = 0;
		do { scene.Frame(); frames++; } while (Drawn("Box") == "");
		// The score's box shows only once the clip has finished.
		Assert.False(scene.animation.isPlaying);
		// Substring(5) drops "white" from each name, leaving one digit, so together they spell the
		// frame count.
		Assert.Equal(frames.ToString(), string.Concat(GUI.drawn.Where(c => c.texture.StartsWith("white")).Select(c => c.texture.Substring(5))));
	}

	[Fact]
	public void BenchmarkPlaysMotion0AndShowsTheScore()
	{
		// Starting the benchmark hides the full-screen and walk buttons; a second later motion0
		// plays at 1.247 with the music on.
		Run("click 64 400");
		Assert.Equal("btn00 btn01 btn02 btn03 btn04 btn05 btn06 exitBtn", Drawn("Button"));
		Run("wait 1");
		Assert.Equal("motion0", scene.animation.playing.name);
		Assert.Equal(1.247f, scene.animation.playing.speed);
		Assert.True(scene.music.isPlaying);
		AssertScoreCountsFrames();
		Run("touch moved 400 300 50 0");
		Assert.Equal(0, Yaw());
		// Clicking at 400,259 on the score runs the benchmark again; the later click at 400,359
		// returns to motion1 with the music off.
		Run("click 400 259");
		AssertScoreCountsFrames();
		// The right drag comes while the score is up, which is why zoom is still 0 afterwards.
		Run("drag 1 0 1", "click 400 359", "touch moved 400 300 50 0");
		Assert.Equal("motion1", scene.animation.playing.name);
		Assert.False(scene.music.isPlaying);
		Assert.Equal(0, scene.zoom.localPosition.z);
		Assert.NotEqual(0, Yaw());
	}

	[Fact]
	public void FaceBlinksEveryFourSeconds()
	{
		string changes = "", last = "";
		// 140 frames cover 4.375 s: face 1 shows for 4 frames and then face 4, and the same change
		// comes again 128 frames, or 4 s, later.
		for (int frame = 1; frame <= 140; frame++) {
			scene.Frame();
			if (scene.Faces() != last) changes += " " + frame + ":" + (last = scene.Faces());
		}
		Assert.Equal(" 1:1 5:4 129:1 133:4", changes);
	}

	[Fact]
	public void ExitButtonQuitsAndStopsTheMotion()
	{
		// The top-right button asks to quit and pauses motion1.
		Run("click 768 32");
		Assert.True(Application.quitRequested);
		Assert.Equal(0, scene.animation["motion1"].speed);
	}

	[Fact]
	public void TouchTurnsTheCameraAndPinchZooms()
	{
		Run("touch moved 400 300 50 20");
		// A 50-pixel move right turns HRot by -15 degrees, -0.3 a pixel, and a 20-pixel move tilts
		// VRot; a still finger turns nothing.
		Assert.Equal(-15, Yaw(), 3);
		Assert.True(scene.vRot.localRotation.x > 0);
		Run("touch stationary 400 300 0 0");
		Assert.Equal(-15, Yaw(), 3);
		// The fingers were at 320 and 480 and are now 40 further apart, giving zoom -0.4; the next
		// 40 pixels give -0.8, so each pixel of spread moves zoom by -0.01.
		Run("touch moved 300 300 -20 0 500 300 20 0");
		Assert.Equal(-0.4f, scene.zoom.localPosition.z, 3);
		Run("touch moved 300 300 0 0 540 300 40 0");
		Assert.Equal(-0.8f, scene.zoom.localPosition.z, 3);
	}

	[Fact]
	public void MouseDragTurnsTheCameraAndRightDragZooms()
	{
		// Each Mouse X drag of 2 turns -10 degrees; after release the turn goes on but slows, each
		// half second turning less than the one before.
		Run("drag 0 2 0", "drag 0 2 0");
		float dragged = Yaw();
		Assert.Equal(-20, dragged, 3);
		Run("wait 0.5");
		float first = Yaw();
		Run("wait 0.5");
		Assert.True(0 > first - dragged && first - dragged < Yaw() - first && Yaw() - first < 0);
		Run("drag 1 0 1");
		Assert.Equal(1, scene.zoom.localPosition.z, 3);
	}

	[Fact]
	public void RotationAndZoomStopAtTheirLimits()
	{
		// Twenty big moves each way pin VRot's x component near 0.47 one way and -0.67 the other;
		// mouse drags stop at the same bounds.
		for (int i = 0; i < 20; i++) Run("touch moved 400 300 0 100");
		Assert.InRange(scene.vRot.localRotation.x, 0.45f, 0.5f);
		for (int i = 0; i < 20; i++) Run("touch moved 400 300 0 -100");
		Assert.InRange(scene.vRot.localRotation.x, -0.7f, -0.65f);
		for (int i = 0; i < 20; i++) Run("drag 0 0 5");
		Assert.InRange(scene.vRot.localRotation.x, 0.45f, 0.5f);
		for (int i = 0; i < 20; i++) Run("drag 0 0 -5");
		Assert.InRange(scene.vRot.localRotation.x, -0.7f, -0.65f);
		// Fingers closing in push zoom to its limit of 3, spreading pulls it to -2.5, and right
		// drags stop at the same two values.
		Run("touch moved 300 300 -500 0 500 300 500 0");
		Assert.Equal(3, scene.zoom.localPosition.z, 3);
		Run("touch moved 0 300 -500 0 800 300 500 0");
		Assert.Equal(-2.5f, scene.zoom.localPosition.z, 3);
		Run("drag 1 0 100");
		Assert.Equal(3, scene.zoom.localPosition.z, 3);
		Run("drag 1 0 -100");
		Assert.Equal(-2.5f, scene.zoom.localPosition.z, 3);
	}

	[Fact]
	public void TouchesNearTheBottomTurnNothingAndAboveTheMenuScrollNothing()
	{
		// A touch at y 150 turns nothing, and a sideways move at y 300, above the menu, leaves the
		// scroll at 0.
		Run("touch moved 400 150 50 50");
		Assert.Equal(0, Yaw());
		Run("touch moved 400 300 -100 0");
		Assert.Equal(0, scene.menu.scrollPosition.x);
	}

	[Fact]
	public void Face3ShowsAt77SecondsAndCancelEndsTheBenchmark()
	{
		// Waits 77.1 s after the benchmark's first second; face 3 shows then and stays, and the
		// button at 32,32 cancels the benchmark.
		Run("click 64 400", "wait 1", "wait 77.1");
		Assert.Equal("3", scene.Faces());
		Run("wait 3");
		Assert.Equal("3", scene.Faces());
		Run("click 32 32");
		Assert.Equal("motion1", scene.animation.playing.name);
		Assert.False(scene.music.isPlaying);
		Assert.Equal("fullBtnTex0 signalBtnTex0 btn00 btn01 btn02 btn03 btn04 btn05 btn06 exitBtn", Drawn("Button"));
	}

	[Fact]
	public void Motions8And13ShowOneFaceAndMotion12AddsFace5()
	{
		scene.menu.scrollPosition.x = 1000;
		// At scroll 1000 the clicks at x 100, 700 and 600 fall on motions 8, 13 and 12.
		Run("wait 1", "click 100 400", "wait 0.1");
		Assert.Equal("2", scene.Faces());
		Run("click 700 400", "wait 0.1");
		Assert.Equal("0", scene.Faces());
		// Motion12 keeps face 5 on beside the blinking face: 1,5 at first and 4,5 a moment later.
		Run("click 600 400", "wait 0.05");
		Assert.Equal("1,5", scene.Faces());
		Run("wait 0.1");
		Assert.Equal("4,5", scene.Faces());
	}

	[Fact]
	public void EscapeQuitsOnAndroidOnly()
	{
		// The Escape key is held for one frame each time, and it quits only when the platform is
		// Android.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Run("key Escape");
		Assert.False(Application.quitRequested);
		Application.platform = RuntimePlatform.Android;
		Run("key Escape");
		Assert.True(Application.quitRequested);
	}
}
