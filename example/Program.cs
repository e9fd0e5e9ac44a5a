/*
 * Runs the app headless against a local web server and drives it from standard input. Main sets a
 * portrait screen unless ENGINE_SCREEN is set, serves the site folder beside the binary, builds
 * the scene, runs one second of frames and prints the first screen. A background thread queues
 * input lines while the main thread keeps stepping frames through Run, and each command is
 * followed by Print. gameTime and clock persist across every Run call, so engine time tracks wall
 * time for the whole session.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The app's start: the host's part of what the engine does. Serves example/site, builds the scene, runs the
/// engine loop in real time and takes one command a line from standard input.
/// </summary>
static class Program
{
	/// <summary>
	/// Run always advances in whole frames of this length.
	/// </summary>
	const float FrameTime = 1f / 60;
	/// <summary>
	/// Seconds of frames run after a tap or key press, before the screen is printed.
	/// </summary>
	const float Settle = 0.8f;
	static readonly Stopwatch clock = Stopwatch.StartNew();
	static double gameTime;

	static void Main()
	{
		EngineHost.Platform = RuntimePlatform.Android;
		if (Environment.GetEnvironmentVariable("ENGINE_SCREEN") == null)
			EngineHost.SetScreen(720, 1280);
		var server = new WebServer(Path.Combine(AppContext.BaseDirectory, "site"));
		server.Start();
		string site = "http://" + server.Address + "/";
		// HTTP clients that read the http_proxy variable send their requests to the local server.
		Environment.SetEnvironmentVariable("http_proxy", "http://" + server.Address);
		MapLocationData.Shared.ServerAdres = site + "locations.json";
		var scene = new SceneBuilder(site);
		Console.WriteLine("site " + site + "; commands: a button name, wait SECONDS, key escape, pause, resume, quit");

		var lines = new BlockingCollection<string>();
		new Thread(() =>
		{
			string read;
			while ((read = Console.ReadLine()) != null)
				lines.Add(read);
			// Closes the queue at end of input; the main loop ends once the queued lines have been
			// taken.
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();

		Run(1);
		Print(scene);
		string line;
		while (!lines.IsCompleted)
		{
			// With no command waiting, one frame runs, so the engine keeps going in real time
			// between inputs.
			if (!lines.TryTake(out line))
			{
				Run(FrameTime);
				continue;
			}
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				continue;
			Console.WriteLine("> " + line.Trim());
			if (words[0] == "quit")
				break;
			// Invariant culture makes "0.5" parse in any locale; a bad or missing number falls
			// through and "wait" is then looked up as a button name.
			if (words[0] == "wait" && words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
				Run(seconds);
			else if (words[0] == "key" && words.Length > 1 && words[1] == "escape")
			{
				EngineHost.PressKey(KeyCode.Escape);
				// Pause and resume run no frames; only key presses and taps get the settle time.
				Run(Settle);
			}
			else if (words[0] == "pause" || words[0] == "resume")
				EngineHost.Pause(words[0] == "pause");
			else if (scene.Tap(words[0]))
				Run(Settle);
			else
				Console.WriteLine("no button '" + words[0] + "' on this screen");
			Print(scene);
		}
		server.Stop();
	}

	/// <summary>
	/// Steps whole frames, keeping the engine's time with the clock.
	/// </summary>
	static void Run(double seconds)
	{
		double end = gameTime + seconds;
		while (gameTime < end)
		{
			// Positive when game time is ahead of the clock, so the loop sleeps until they meet;
			// when behind, frames run back to back until caught up. For example, Run(1) from
			// gameTime 0 steps about 60 frames over about one second.
			double wait = gameTime - clock.Elapsed.TotalSeconds;
			if (wait > 0)
				Thread.Sleep(TimeSpan.FromSeconds(wait));
			EngineHost.Step(1, FrameTime);
			gameTime += FrameTime;
		}
	}

	/// <summary>
	/// Lists only active screens, and GetComponentsInChildren by default skips inactive objects. A
	/// texture line gives the image's pixel size, then the widget's, as in "last image: 640x480
	/// image at 100x100".
	/// </summary>
	static void Print(SceneBuilder scene)
	{
		var text = new StringBuilder();
		text.AppendLine("camera " + (scene.Ag.ArEnabled ? "on" : "off") + ", torch " + (scene.Ag.FlashLightOpen ? "on" : "off"));
		Transform screens = scene.Gui.transform;
		for (int i = 0; i < screens.childCount; i++)
		{
			var screen = screens.GetChild(i).gameObject;
			if (!screen.activeSelf)
				continue;
			text.Append("[" + screen.name + "] buttons:");
			foreach (var button in screen.GetComponentsInChildren<UIButton>())
				text.Append(" " + button.name);
			text.AppendLine();
			foreach (var label in screen.GetComponentsInChildren<UILabel>())
				if (label.enabled && !string.IsNullOrEmpty(label.text))
					text.AppendLine("  " + label.name + ": " + label.text);
			foreach (var texture in screen.GetComponentsInChildren<UITexture>())
				if (texture.enabled && texture.mainTexture != null)
					text.AppendLine("  " + texture.name + ": " + texture.mainTexture.width + "x" + texture.mainTexture.height + " image at " + texture.width + "x" + texture.height);
		}
		Console.Write(text);
	}
}
