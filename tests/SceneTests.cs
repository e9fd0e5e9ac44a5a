/*
 * Runs the whole app through the built scene. Each test launches it, taps buttons by name, steps
 * frames, then checks which screens are active, what they show, the camera device, saved picture
 * files and the recordings the server received. Every test starts from a reset host on a 180 by
 * 320 screen, with its own pictures folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.evlalio.file;
using UnityEngine;
using Vuforia;
using Xunit;

// The app's screens, run through the scene the example builds and the stand-in web server.
public class SceneTests : IDisposable
{
	/// <summary>
	/// Started once, when the class is first used, and shared by every test; site is its base
	/// address.
	/// </summary>
	static readonly WebServer server = startServer();
	static readonly string site = "http://" + server.Address + "/";
	readonly string pictures = Path.Combine(Path.GetTempPath(), "scene-tests-" + Guid.NewGuid().ToString("N"));

	static WebServer startServer()
	{
		// A free port, so that a running example doesn't clash.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		// The probe only finds a free port. It passes the port on through WEB_SERVER_PORT and
		// releases it just before the server takes it.
		probe.Start();
		Environment.SetEnvironmentVariable("WEB_SERVER_PORT", ((IPEndPoint)probe.LocalEndpoint).Port.ToString());
		probe.Stop();
		var s = new WebServer(Path.Combine(AppContext.BaseDirectory, "site"));
		s.Start();
		// The statistics link and the site's image links reach the server as the proxy.
		Environment.SetEnvironmentVariable("http_proxy", "http://" + s.Address);
		return s;
	}

	public SceneTests()
	{
		EngineHost.Reset();
		EngineHost.SetScreen(180, 320);
		// Photos the app saves are written into this per-test folder, which Dispose deletes.
		Environment.SetEnvironmentVariable("PHONE_PICTURES", pictures);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("PHONE_PICTURES", null);
		Environment.SetEnvironmentVariable("CAMERA_FRAME", null);
		if (Directory.Exists(pictures))
			Directory.Delete(pictures, true);
	}

	static SceneBuilder launch()
	{
		var scene = new SceneBuilder(site);
		run(0.3f); // AGManager turns the camera off once the AR SDK is up
		return scene;
	}

	static void run(float seconds)
	{
		// Assumes 60 frames a second and rounds up, so 0.25 s gives 15 steps and any part of a
		// frame counts as a whole one.
		EngineHost.Step((int)Math.Ceiling(seconds * 60));
	}

	// Steps frames in real time until done holds (web replies and file reads come in the background).
	internal static void until(Func<bool> done)
	{
		var clock = Stopwatch.StartNew();
		// Gives up after five seconds, and the final assert then fails the test.
		while (!done() && clock.ElapsedMilliseconds < 5000)
		{
			EngineHost.Step();
			Thread.Sleep(2);
		}
		Assert.True(done());
	}

	static void tap(SceneBuilder scene, string button, float settle = 0.6f)
	{
		// Tap returns false when no button has that name, and the name becomes the failure
		// message.
		Assert.True(scene.Tap(button), button);
		run(settle);
	}

	static bool active(MonoBehaviour screen)
	{
		return screen.gameObject.activeSelf;
	}

	static SceneBuilder photo()
	{
		// Launches, opens the camera, takes a shot and waits 1 s, so the photo screen is up.
		var scene = launch();
		tap(scene, "camera");
		tap(scene, "shot", 1f);
		Assert.True(active(scene.ImageOptions));
		return scene;
	}

	[Fact]
	public void StartShowsMainMenuWhoseBackgroundDriftsOrFollowsGravityAndSlidesBackIn()
	{
		var scene = launch();
		Assert.True(active(scene.MainMenu));
		Assert.All(new MonoBehaviour[] { scene.CameraMenu, scene.ImageOptions, scene.About, scene.Maps, scene.Tutorial }, s => Assert.False(active(s)));
		// Without a gyroscope the background drifts left on its own. With one, gravity along +x
		// pushes it right of where it began.
		Vector2 uv = scene.MainMenu.background.uvRect.position;
		run(1);
		Assert.True(scene.MainMenu.background.uvRect.position.x < uv.x);

		EngineHost.HasGyroscope = true;
		EngineHost.Gravity = new Vector3(1, 0, 0);
		run(1);
		Assert.True(scene.MainMenu.background.uvRect.position.x > uv.x);

		tap(scene, "about");
		Assert.False(active(scene.MainMenu));
		// A short settle catches the main menu as it returns: its background is still transparent
		// and its bottom bar is 100 below its place. Both are back 0.4 s later.
		tap(scene, "back", 0.25f);
		Assert.Equal(0, scene.MainMenu.background.alpha);
		Assert.Equal(-100, scene.MainMenu.bottomBar.widget.bottomAnchor.absolute);
		run(0.4f);
		Assert.Equal(1, scene.MainMenu.background.alpha, 2);
		Assert.Equal(0, scene.MainMenu.bottomBar.widget.bottomAnchor.absolute);
	}

	[Fact]
	public void MenusSwitchWaitForLaggyScreensDropRequestsMeanwhileAndEscapeGoesBack()
	{
		var scene = launch();
		scene.Gui.pushMenu(scene.About, GUIManager.MenuAnimation.SlideToLeft);
		run(0.4f);
		Assert.False(active(scene.MainMenu));
		// After a SlideToLeft push, the old menu ends half a screen to the left (relative anchor
		// -0.5) and the new one ends at 0.
		Assert.Equal(-0.5f, scene.MainMenu.widget.leftAnchor.relative, 3);
		Assert.Equal(0, scene.About.widget.leftAnchor.relative, 3);
		// On pop the slide plays backwards: 0.12 s of 0.3 s leaves 0.6 of it, eased to 0.84.
		scene.Gui.popToMenu(scene.MainMenu, GUIManager.MenuAnimation.SlideToLeft);
		EngineHost.Step(6, 0.02f);
		Assert.Equal(-0.42f, scene.MainMenu.widget.leftAnchor.relative, 3);
		Assert.Equal(0.16f, scene.About.widget.leftAnchor.relative, 3);
		run(0.4f);
		Assert.False(active(scene.About));
		Assert.Equal(0, scene.MainMenu.widget.leftAnchor.relative, 3);
		// With no animation the switch is immediate.
		scene.Gui.pushMenu(scene.About, GUIManager.MenuAnimation.None);
		Assert.False(active(scene.MainMenu));
		Assert.Equal(1, scene.About.widget.alpha);
		Assert.Equal(0, scene.About.widget.leftAnchor.relative);
		// popToMenuSlidind turns the main menu on at once, and About goes off only when the slide
		// ends.
		scene.Gui.popToMenuSlidind(scene.MainMenu);
		Assert.True(active(scene.MainMenu));
		run(0.4f);
		Assert.False(active(scene.About));

		// The camera screen is laggy: the switch waits for a calm frame, or 0.5 s; a request meanwhile is dropped.
		scene.Gui.pushMenuSlidind(scene.CameraMenu);
		scene.Gui.pushMenu(scene.Maps);
		Assert.False(active(scene.Maps));
		// After 0.25 s the camera screen is not on yet. By 0.55 s the 0.5 s limit has passed and
		// it is on, while the Maps request made meanwhile never shows.
		EngineHost.Step(5, 0.05f);
		Assert.False(active(scene.CameraMenu));
		EngineHost.Step(6, 0.05f);
		Assert.True(active(scene.CameraMenu));
		run(0.5f);
		Assert.False(active(scene.Maps));
		Assert.False(active(scene.MainMenu));

		// Escape brings the main menu back within two frames; the camera screen turns off when the
		// slide ends.
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Step(2);
		Assert.True(active(scene.MainMenu));
		run(0.4f);
		Assert.False(active(scene.CameraMenu));
	}

	[Fact]
	public void FirstLaunchOpensTheTutorialWithPagesAndDotsButNotTheSecond()
	{
		var scene = launch();
		// On a first launch, the tutorial opens between about 0.5 and 0.7 s after start, since
		// launch already ran 0.3 s.
		run(0.2f);
		Assert.False(active(scene.Tutorial));
		run(0.2f);
		Assert.True(active(scene.Tutorial));
		// Pages come from the web in the background. Wait until the spinner hides and two cells
		// with images are in place.
		until(() => !scene.Tutorial.loading.gameObject.activeSelf && scene.Tutorial.grid.transform.childCount == 2
			&& scene.Tutorial.grid.GetComponentsInChildren<TutorialCell>().All(c => c.texture.mainTexture != null));
		var cells = scene.Tutorial.grid.GetComponentsInChildren<TutorialCell>();
		Assert.Equal("Open the camera and point it around you.", cells[0].text.text);
		Assert.Equal(4, cells[0].texture.mainTexture.width);
		Assert.Equal(2, cells[1].texture.mainTexture.height);
		run(0.1f);
		var dots = scene.Tutorial.pageIndexList.grid.transform;
		Assert.Equal(2, dots.childCount);
		Assert.True(dots.GetChild(0).GetChild(0).gameObject.activeSelf);
		// Dragging one screen width left moves the marked page dot from the first page to the
		// second.
		EngineHost.DragScrollView(scene.Tutorial.scroll, new Vector2(-Screen.width, 0));
		Assert.False(dots.GetChild(0).GetChild(0).gameObject.activeSelf);
		Assert.True(dots.GetChild(1).GetChild(0).gameObject.activeSelf);

		tap(scene, "close", 0.4f);
		Assert.False(active(scene.Tutorial));
		// A reply that is not JSON keeps the spinner on.
		scene.Tutorial.jsonAdress = site + "top.png";
		tap(scene, "tutorial");
		Thread.Sleep(300);
		run(0.2f);
		Assert.True(scene.Tutorial.loading.gameObject.activeSelf);

		// The tutorial stays closed on this second launch, so Reset(true) keeps what the first
		// launch recorded.
		EngineHost.Reset(true);
		scene = launch();
		run(1);
		Assert.False(active(scene.Tutorial));
	}

	[Fact]
	public void CameraScreenRunsTheDeviceAndTorchAndPauseStopsIt()
	{
		var scene = launch();
		tap(scene, "camera");
		var device = CameraDevice.Instance;
		Assert.True(device.Started);
		Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, device.Focus);
		Assert.NotNull(device.GetCameraImage(Image.PIXEL_FORMAT.RGB888));
		Assert.False(scene.FlashLight.enabled);

		tap(scene, "torch");
		Assert.True(device.FlashTorch);
		Assert.True(scene.FlashLight.enabled);
		Assert.True(scene.CameraMenu.flashLightOpen.enabled);
		Assert.False(scene.CameraMenu.flashLightClosed.enabled);

		// Pausing stops the device. Resuming restarts it with the torch off.
		EngineHost.Pause(true);
		Assert.False(device.Started);
		EngineHost.Pause(false);
		Assert.True(device.Started);
		Assert.False(device.FlashTorch);

		// The torch is turned on again before leaving, and going back must turn it off. Once the
		// camera screen is closed, a pause and resume leave the device stopped.
		tap(scene, "torch");
		tap(scene, "back");
		Assert.True(active(scene.MainMenu));
		Assert.False(device.Started);
		Assert.False(device.FlashTorch);
		Assert.False(scene.FlashLight.enabled);
		EngineHost.Pause(true);
		EngineHost.Pause(false);
		Assert.False(device.Started);
	}

	[Fact]
	public void ShotKeepsWhatTheArCameraShowsOnceAndLastReopensIt()
	{
		// The camera frame comes from the site's top.png, so the shot's centre is expected red
		// rather than blue.
		Environment.SetEnvironmentVariable("CAMERA_FRAME", Path.Combine(AppContext.BaseDirectory, "site", "top.png"));
		var scene = launch();
		tap(scene, "camera");
		Assert.True(scene.Tap("shot"));
		tap(scene, "shot", 1f);
		Assert.True(active(scene.ImageOptions));
		// The kept photo has the screen's size and is the same texture the photo screen shows and,
		// after back, the camera screen's thumbnail.
		Texture2D shot = scene.Ag.LastPhoto;
		Assert.Same(shot, scene.ImageOptions.background.mainTexture);
		Assert.Equal(Screen.width, shot.width);
		Assert.Equal(Screen.height, shot.height);
		Color c = shot.GetPixelBilinear(0.5f, 0.5f);
		Assert.True(c.r > 0.7f && c.b < 0.2f, c.ToString());

		tap(scene, "back");
		Assert.True(active(scene.CameraMenu));
		Assert.False(active(scene.ImageOptions));
		Assert.Same(shot, scene.CameraMenu.lastImage.mainTexture);
		tap(scene, "last");
		Assert.True(active(scene.ImageOptions));
		Assert.Same(shot, scene.ImageOptions.background.mainTexture);
	}

	[Fact]
	public void SaveWritesOneDatedPngIntoTheGalleryAndRelabels()
	{
		var scene = photo();
		Assert.Equal("Resmi Kaydet", scene.ImageOptions.label.text);
		tap(scene, "save", 0.7f);
		// Single fails if saving wrote no file or several.
		string file = Directory.GetFiles(pictures).Single();
		// The file name ends in the date and the time down to milliseconds.
		Assert.Matches(@"ataturk\d{4}_\d\d_\d\d\.\d\d_\d\d_\d\d_\d{3}\.png$", file);
		var image = StbImageSharp.ImageResult.FromMemory(File.ReadAllBytes(file));
		Assert.Equal(scene.Ag.LastPhoto.width, image.Width);
		Assert.Equal(scene.Ag.LastPhoto.height, image.Height);
		Assert.Equal(file, Paths.Gallery.Last());
		Assert.Equal("Kaydedildi", scene.ImageOptions.label.text);
		Assert.Equal(1, scene.ImageOptions.label.alpha, 2);
		// A second save writes no new file.
		tap(scene, "save");
		Assert.Single(Directory.GetFiles(pictures));
	}

	[Fact]
	public void ShareSavesFirstSharesThatFileAndRecordsTakenSavedShared()
	{
		EngineHost.SetScreen(300, 500);
		// Earlier recordings are skipped by count, and the 300 x 500 screen size in the info picks
		// out this test's ones.
		int before = server.Recordings.Count;
		var scene = photo();
		tap(scene, "share");
		string file = Directory.GetFiles(pictures).Single();
		Assert.Equal(file, Paths.SharedFile);
		Assert.Equal(file, Paths.Gallery.Last());

		string info = scene.Ag.LastPhoto + " 300 x 500";
		// Recordings are added on the server's thread, hence the lock.
		Func<string[]> recorded = () => { lock (server.Recordings) return server.Recordings.Skip(before).Where(r => r.Contains("300 x 500")).ToArray(); };
		until(() => recorded().Length == 3);
		string[] names = { "photo taken", "photo saved", "photo shared" };
		for (int i = 0; i < 3; i++)
		{
			// Each recording carries one event, in the order taken, saved, shared. Its info is the
			// photo's text followed by the screen size.
			var recording = SimpleJson.SimpleJson.DeserializeObject<GPRecorder.Recording>(recorded()[i]);
			Assert.Equal("TBAR", recording.appName);
			Assert.Equal(names[i], recording.events.Single().name);
			Assert.Equal(info, recording.events.Single().info);
		}
	}

	[Fact]
	public void AboutShowsTheTextAndImagesAtTheirAspectAndABadReplyKeepsTheSpinner()
	{
		var scene = launch();
		tap(scene, "about");
		until(() => scene.About.topLogo.mainTexture != null && scene.About.bottomLogo.mainTexture != null);
		run(0.1f);
		Assert.False(scene.About.loading.gameObject.activeSelf);
		Assert.Equal("Take photos through the AR camera, save them to the gallery and share them.", scene.About.label.text);
		Assert.Equal(28, scene.About.label.fontSize);
		Assert.Equal(200, scene.About.topLogo.width);
		Assert.Equal(100, scene.About.bottomLogo.width);

		tap(scene, "back");
		// The link now points at an image, so the reply is not JSON, and the spinner must stay on.
		scene.About.link = site + "top.png";
		tap(scene, "about");
		Thread.Sleep(300);
		run(0.2f);
		Assert.True(scene.About.loading.gameObject.activeSelf);
	}

	[Fact]
	public void MapListShowsOneCellPerSavedLocationAndRebuildsOnReopening()
	{
		var scene = launch();
		// Locations are set directly instead of being downloaded. The finally block clears the
		// private static _locations by reflection, so later tests do not see them.
		MapLocationData.locations = new[] { new MapLocation { name = "Anitkabir", subName = "Ankara" }, new MapLocation { name = "Kordon", subName = "Izmir" } };
		try
		{
			tap(scene, "maps");
			var cells = scene.Maps.table.GetComponentsInChildren<MapsViewCell>();
			Assert.Equal(new[] { "Anitkabir", "Kordon" }, cells.Select(c => c.title.text));
			Assert.Equal("Izmir", cells[1].subTitle.text);
			float top = cells[0].transform.localPosition.y;
			Assert.True(cells[1].transform.localPosition.y < top);
			tap(scene, "back");
			tap(scene, "maps");
			var again = scene.Maps.table.GetComponentsInChildren<MapsViewCell>();
			Assert.Equal(2, again.Length);
			// Reopening builds fresh cells rather than reusing the old ones.
			Assert.Empty(again.Intersect(cells));
			// the destroyed cells no longer take the table's first places
			Assert.Equal(top, again[0].transform.localPosition.y);
		}
		finally
		{
			typeof(MapLocationData).GetField("_locations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}
	}
}
