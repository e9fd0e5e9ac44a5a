/*
 * Checks three scene helpers by stepping the engine host frame by frame, after a reset in each
 * test's constructor. The turbulence effect must offset a child sideways to its parent's motion.
 * The 3D button must click only when press and release both land on its collider. The tangent
 * filler must write one default tangent per vertex.
 */
using UnityEngine;
using Xunit;

public class HelpersTests
{
	public HelpersTests()
	{
		EngineHost.Reset();
	}

	/// <summary>
	/// Tagged MainCamera so that Camera.main, which looks up that tag, returns it to the code under
	/// test.
	/// </summary>
	static Camera mainCamera()
	{
		var go = new GameObject("camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	[Fact]
	public void TurbulanceMovesAcrossTheUpdatersDirection()
	{
		var mover = new GameObject("mover").transform;
		var leaf = new GameObject("leaf").transform;
		leaf.parent = mover;
		var updater = leaf.gameObject.AddComponent<EffectUpdater>();
		var t = new Turbulance(updater) { frequency = 1, amplitude = 2 };
		// Ten frames, each moving the parent 0.1 to the right, so the updater's direction of
		// travel is +x.
		for (int i = 0; i < 10; i++)
		{
			mover.position += Vector3.right * .1f;
			EngineHost.Step();
		}
		Assert.Equal(1f, updater.dNormal.x, 4);
		// Phase 10/60 of the triangle wave gives -1/3, along (0, -1): y = 2/3.
		Assert.Equal(0f, leaf.localPosition.x, 4);
		Assert.Equal(2f / 3, leaf.localPosition.y, 3);
	}

	[Fact]
	public void Button3DClicksOnPressAndReleaseOverItsCollider()
	{
		mainCamera();
		var go = new GameObject("button");
		go.transform.position = new Vector3(0, 0, 5);
		go.AddComponent<BoxCollider>();
		var button = go.AddComponent<Button3D>();
		int clicks = 0;
		button.onClick += (s, e) => clicks++;
		var center = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		EngineHost.MouseDown(center);
		EngineHost.Step();
		Assert.Equal(ButtonState.pressed, button.state);
		EngineHost.MouseUp(center);
		EngineHost.Step();
		Assert.Equal(1, clicks);

		// A press at the corner misses the collider and leaves the button idle. The release over
		// it that follows adds no click, and neither does a press over it released at the corner.
		EngineHost.MouseDown(new Vector3(5, 5, 0));
		EngineHost.Step();
		Assert.Equal(ButtonState.idle, button.state);
		EngineHost.MouseUp(center);
		EngineHost.Step();
		EngineHost.MouseDown(center);
		EngineHost.Step();
		EngineHost.MouseUp(new Vector3(5, 5, 0));
		EngineHost.Step();
		Assert.Equal(1, clicks);
		Assert.Equal(ButtonState.idle, button.state);
	}

	[Fact] // an empty entry is skipped
	public void DummyTangentCreatorGivesAMeshWithoutTangentsOnePerVertex()
	{
		var mesh = new Mesh();
		mesh.vertices = new Vector3[] { Vector3.zero, Vector3.up, Vector3.right };
		var go = new GameObject("mesh");
		var filter = go.AddComponent<MeshFilter>();
		filter.sharedMesh = mesh;
		// The null first entry must be passed over without stopping the work on the filter after
		// it.
		go.AddComponent<DummyTangentCreator>().filters = new[] { null, filter };
		EngineHost.Step();
		Assert.Equal(new[] { new Vector4(0, 0, 1, 0), new Vector4(0, 0, 1, 0), new Vector4(0, 0, 1, 0) }, mesh.tangents);
	}
}
