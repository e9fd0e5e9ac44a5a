/*
 * Covers media loading. Text and images are fetched through the resource cash from file links,
 * sounds are read from WAV files before a level opens, and screen shots are written as PNG. Each
 * test instance gets its own temporary folder. Dispose clears the environment variables the tests
 * set, because they are process-wide.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MediaTests : IDisposable
{
	/// <summary>
	/// A unique folder per instance keeps tests from seeing each other's files.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "media-tests-" + Guid.NewGuid().ToString("N"));

	public MediaTests()
	{
		EngineHost.Reset();
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("CAMERA_FRAME", null);
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", null);
		Directory.Delete(dir, true);
	}

	static Camera MainCamera(GameObject go)
	{
		var c = go.AddComponent<Camera>();
		c.tag = "MainCamera";
		return c;
	}

	// 4x2 picture: red, green, blue, white on the bottom row, black above.
	string Picture()
	{
		var t = new Texture2D(4, 2);
		Color[] row = { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1), Color.white };
		// Row 0 is the bottom row. EncodeToPNG flips the rows, so the PNG's top row is black, and
		// loading it back restores this layout with blue at (2, 0).
		for (int x = 0; x < 4; x++) { t.SetPixel(x, 0, row[x]); t.SetPixel(x, 1, Color.black); }
		string file = Path.Combine(dir, "picture.png");
		File.WriteAllBytes(file, t.EncodeToPNG());
		return file;
	}

	[Fact]
	public void ResourceCacheReadsTextAndImageFromFileLinks()
	{
		string text = Path.Combine(dir, "about.txt");
		File.WriteAllText(text, "hello");
		string image = new Uri(Picture()).AbsoluteUri, missing = new Uri(Path.Combine(dir, "none.png")).AbsoluteUri;
		string gotText = null;
		Texture2D gotImage = null;
		bool missingDone = false;
		// Starts non-null, so a null afterwards proves the missing link's callback ran with null.
		Texture2D missingImage = new Texture2D(1, 1);

		InternetResourceCash.Shared.getText(new Uri(text).AbsoluteUri, s => gotText = s);
		InternetResourceCash.Shared.getImage(image, t => gotImage = t);
		InternetResourceCash.Shared.getImage(missing, t => { missingDone = true; missingImage = t; });
		// All three requests complete in the background, so frames are stepped until every
		// callback has run.
		SceneTests.until(() => gotText != null && gotImage != null && missingDone);

		Assert.Equal("hello", gotText);
		Assert.Equal(4, gotImage.width);
		Assert.Equal(2, gotImage.height);
		Assert.Equal(new Color(0, 0, 1, 1), gotImage.GetPixel(2, 0));
		Assert.Null(missingImage);
	}

	[Fact] // a failure is not kept; 15 links at most, the oldest dropped first
	public void ResourceCacheKeepsFifteenLinksAndNoFailures()
	{
		Func<int, string> file = i => Path.Combine(dir, i + ".txt");
		Func<int, string> fetch = i =>
		{
			string got = null;
			bool done = false;
			InternetResourceCash.Shared.getText(new Uri(file(i)).AbsoluteUri, s => { got = s; done = true; });
			SceneTests.until(() => done);
			return got;
		};
		// Link 0 fails first. Because failures are not kept, it is read again once the file
		// exists.
		Assert.Null(fetch(0));
		for (int i = 0; i <= 15; i++) File.WriteAllText(file(i), "t" + i);
		for (int i = 0; i <= 15; i++) Assert.Equal("t" + i, fetch(i));
		// With the files gone, results can only come from the cache. Link 0 was the first of
		// sixteen fetched and was dropped, while link 1 is still kept.
		for (int i = 0; i <= 15; i++) File.Delete(file(i));
		Assert.Null(fetch(0));
		Assert.Equal("t1", fetch(1));
	}

	/// <summary>
	/// Builds a mono 16-bit PCM WAV: a 44-byte header with the rate and data size, then silent
	/// two-byte samples. 4000 samples at 8000 Hz last 0.5 s.
	/// </summary>
	static byte[] Wav(int rate, int samples)
	{
		var ms = new MemoryStream();
		var w = new BinaryWriter(ms);
		w.Write("RIFF".ToCharArray()); w.Write(36 + samples * 2); w.Write("WAVEfmt ".ToCharArray());
		w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate * 2); w.Write((short)2); w.Write((short)16);
		w.Write("data".ToCharArray()); w.Write(samples * 2); w.Write(new byte[samples * 2]);
		return ms.ToArray();
	}

	class LevelWatcher : MonoBehaviour
	{
		public int loads;
		void OnLevelWasLoaded(int level) { loads++; }
	}

	[Fact] // the loaded clip wins over the set one; the level loads once every sound is read
	public void SoundLoaderSetsClipFromWavFileThenLoadsTheLevel()
	{
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", Path.Combine(dir, "Data"));
		Directory.CreateDirectory(Path.Combine(dir, "sounds", "ui kit"));
		// The data path is dir/Data, and the sound sits under dir/sounds, in a folder named after
		// its group and a file named after the sound. This is where the loader must find info 0 of
		// group 1.
		File.WriteAllBytes(Path.Combine(dir, "sounds", "ui kit", "click.wav"), Wav(8000, 4000));
		var go = new GameObject("sounds");
		// Inactive while the data is filled in, so the loader starts only once everything is in
		// place.
		go.SetActive(false);
		var data = go.AddComponent<MGSData>();
		data.groups = new MGSData.GroupList();
		data.groups[1] = new MGSData.group { name = "ui kit" };
		data.soundInfos = new MGSData.SoundInfoList();
		data.soundInfos[0] = new MGSData.SoundInfo { name = "click", groupId = 1 };
		data.soundInfos[2] = new MGSData.SoundInfo { name = "missing", clip = new AudioClip(), volume = .5f };
		var loader = go.AddComponent<MGSLoader>();
		loader.soundData = data;
		loader.openLevelOnFinish = true;
		var watcher = new GameObject("level").AddComponent<LevelWatcher>();
		go.SetActive(true);

		// The loader disables itself once every sound has been tried, and by then the level has
		// loaded exactly once.
		SceneTests.until(() => !loader.enabled);
		Assert.Equal(1, watcher.loads);
		Assert.Equal(0.5f, data.soundInfos[0].clipFromFile.length, 3);
		Assert.Null(data.soundInfos[2].clipFromFile);
		var source = go.AddComponent<AudioSource>();
		// setClip prefers the clip read from file. Info 2 has none, so it falls back to its
		// assigned clip and volume.
		data.setClip(source, 0);
		Assert.Same(data.soundInfos[0].clipFromFile, source.clip);
		data.setClip(source, 2);
		Assert.Same(data.soundInfos[2].clip, source.clip);
		Assert.Equal(.5f, source.volume);
	}

	[Fact] // with an EditorRectDrawer in the scene
	public void ScreenShotManagerWritesPngAtChosenSize()
	{
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", Path.Combine(dir, "Data"));
		// A 30 by 20 screen with the 3x choice gives a 90 by 60 PNG, filled with the camera's
		// green background.
		EngineHost.SetScreen(30, 20);
		var cam = MainCamera(new GameObject("camera"));
		cam.clearFlags = CameraClearFlags.SolidColor;
		cam.backgroundColor = new Color(0, 1, 0, 1);
		cam.gameObject.AddComponent<ScreenShotManager>();
		// it removes itself in play mode before it draws
		new GameObject("rect").AddComponent<EditorRectDrawer>();
		EngineHost.Step(30);
		EngineHost.ClickGUI("3x");
		EngineHost.Step();
		EngineHost.ClickGUI("capture screen shot");
		EngineHost.Step(31);

		var png = new Texture2D(1, 1);
		// The shot is written into dir, the parent of the data path.
		Assert.True(png.LoadImage(File.ReadAllBytes(Path.Combine(dir, "screen shot.png"))));
		Assert.Equal(90, png.width);
		Assert.Equal(60, png.height);
		Assert.Equal(new Color(0, 1, 0, 1), png.GetPixel(45, 30));
	}
}
