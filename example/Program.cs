using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

// Starts the app as the Unity player does: at most 60 frames a second, each frame's deltaTime the real
// time since the last one (no more than a third of a second), with the commands from standard input.
Stopwatch watch = Stopwatch.StartNew();
Scene scene = new Scene(() => {
	while (watch.Elapsed.TotalSeconds < 1 / 60.0) Thread.Sleep(1);
	float deltaTime = (float)Math.Min(watch.Elapsed.TotalSeconds, 1 / 3.0);
	watch.Restart();
	return deltaTime;
});
scene.Frame();
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null) scene.Command(line);
if (Application.quitRequested) Console.WriteLine("quit");
