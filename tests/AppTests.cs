using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The app's jobs through the example's scene, 32 frames a second.
public class AppTests
{
	Scene scene = new Scene(() => 1 / 32f);

	void Run(params string[] commands) { foreach (string c in commands) scene.Command(c); }
	string Drawn(string kind) { return string.Join(" ", GUI.drawn.Where(c => c.kind == kind).Select(c => c.texture)); }

	[Fact]
	public void StartDrawsTheMenuAndPlaysMotion1()
	{
		scene.Frame();
		Assert.Equal("fullBtnTex0 signalBtnTex0 btn00 btn01 btn02 btn03 btn04 btn05 btn06 exitBtn", Drawn("Button"));
		Assert.Equal(128, GUI.drawn.First(c => c.texture == "btn00").rect.width);
		Assert.Equal("motion1", scene.animation.playing.name);
		Assert.Equal(1, scene.animation.playing.speed);
	}
}
