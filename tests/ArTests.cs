using System;
using System.IO;
using UnityEngine;
using Vuforia;
using Xunit;

// The AR side (takeShot1 and the AR behaviours) on the AR SDK stand-in and its camera device.
public class ArTests : IDisposable
{
	readonly string frame = Path.Combine(Path.GetTempPath(), "ar-tests-" + Guid.NewGuid().ToString("N") + ".png");

	public ArTests()
	{
		EngineHost.Reset();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("CAMERA_FRAME", null);
		File.Delete(frame);
	}

	// The AR camera and AGManager as the scene joins them, stepped past the SDK's start-up delay.
	static AGManager arScene()
	{
		var ar = new GameObject("AR Camera");
		var camera = ar.AddComponent<Camera>();
		ar.AddComponent<QCARBehaviour>();
		ar.AddComponent<VideoBackgroundBehaviour>();
		var ag = new GameObject("AGManager").AddComponent<AGManager>();
		ag.arCamera = camera;
		EngineHost.Step(10);
		return ag;
	}

	[Fact]
	public void TakeShot1CropsTheDeviceFrameToTheScreenAspect()
	{
		var red = new Texture2D(64, 48);
		for (int y = 0; y < 48; y++)
			for (int x = 0; x < 64; x++)
				red.SetPixel(x, y, new Color(1, 0, 0, 1));
		File.WriteAllBytes(frame, red.EncodeToPNG());
		Environment.SetEnvironmentVariable("CAMERA_FRAME", frame);
		var ag = arScene();

		// With the camera off there is no frame to read.
		Assert.False(ag.takeShot1());
		Assert.Null(ag.LastPhoto);

		ag.ArEnabled = true;
		// Portrait 1080x1920: the landscape frame turns to 48x64 and its height is kept.
		Assert.True(ag.takeShot1());
		Assert.Equal(36, ag.LastPhoto.width);
		Assert.Equal(64, ag.LastPhoto.height);
		Color c = ag.LastPhoto.GetPixel(18, 32);
		Assert.True(c.r > 0.9f && c.g < 0.1f, c.ToString());

		// Landscape 1920x1080: the frame keeps its width and loses height.
		EngineHost.SetScreen(1920, 1080);
		Assert.True(ag.takeShot1());
		Assert.Equal(64, ag.LastPhoto.width);
		Assert.Equal(36, ag.LastPhoto.height);

		// With the video background off, the frame drawn for the shot survives the AR camera's render
		// whatever its clear flags, which come back as they were.
		ag.arCamera.GetComponent<VideoBackgroundBehaviour>().enabled = false;
		Assert.True(ag.takeShot1());
		c = ag.LastPhoto.GetPixel(32, 18);
		Assert.True(c.r > 0.9f && c.g < 0.1f, c.ToString());
		Assert.Equal(CameraClearFlags.Skybox, ag.arCamera.clearFlags);
	}

	[Fact]
	public void WireframeHandlerShowsItsContentWhileTrackedAndHidesItWhenLost()
	{
		var target = new GameObject("Target");
		var trackable = target.AddComponent<ObjectTargetBehaviour>();
		target.AddComponent<WireframeTrackableEventHandler>();
		var content = new GameObject("Content");
		content.transform.parent = target.transform;
		var renderer = content.AddComponent<MeshRenderer>();
		var collider = content.AddComponent<BoxCollider>();
		var wireframe = content.AddComponent<WireframeBehaviour>();
		var hidden = new GameObject("Hidden");
		hidden.transform.parent = content.transform;
		hidden.SetActive(false);
		var hiddenRenderer = hidden.AddComponent<MeshRenderer>();
		System.Action<bool> shown = on =>
		{
			Assert.Equal(on, renderer.enabled);
			Assert.Equal(on, collider.enabled);
			Assert.Equal(on, wireframe.enabled);
		};

		// Registering tells the handler the current (unknown) status, which hides the content.
		EngineHost.Step();
		shown(false);

		trackable.OnTrackerUpdate(TrackableBehaviour.Status.DETECTED);
		shown(true);
		Assert.True(hiddenRenderer.enabled);

		trackable.OnTrackerUpdate(TrackableBehaviour.Status.TRACKED);
		Assert.True(renderer.enabled);

		trackable.OnTrackerUpdate(TrackableBehaviour.Status.NOT_FOUND);
		shown(false);
		Assert.False(hiddenRenderer.enabled);
	}

	static GameObject meshObject()
	{
		var go = new GameObject("Mesh");
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		return go;
	}

	[Fact]
	public void TurnOffRemovesTheMeshWhereTheSdkRuns()
	{
		var turnedOff = meshObject();
		turnedOff.AddComponent<TurnOffBehaviour>();
		// Destroy takes effect at the end of the frame.
		Assert.NotNull(turnedOff.GetComponent<MeshRenderer>());
		EngineHost.Step();
		Assert.Null(turnedOff.GetComponent<MeshRenderer>());
		Assert.Null(turnedOff.GetComponent<MeshFilter>());

		// A desktop player outside the editor has no SDK: the mesh stays.
		EngineHost.Platform = RuntimePlatform.WindowsPlayer;
		var kept = meshObject();
		kept.AddComponent<TurnOffBehaviour>();
		EngineHost.Step();
		Assert.NotNull(kept.GetComponent<MeshRenderer>());
		Assert.NotNull(kept.GetComponent<MeshFilter>());
	}
}
