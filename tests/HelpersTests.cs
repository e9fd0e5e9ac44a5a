using System;
using System.IO;
using UnityEngine;
using Xunit;

public class HelpersTests
{
	public HelpersTests()
	{
		EngineHost.Reset();
	}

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

	[Fact]
	public void DummyTangentCreatorGivesAMeshWithoutTangentsOnePerVertex()
	{
		var mesh = new Mesh();
		mesh.vertices = new Vector3[] { Vector3.zero, Vector3.up, Vector3.right };
		var go = new GameObject("mesh");
		var filter = go.AddComponent<MeshFilter>();
		filter.sharedMesh = mesh;
		go.AddComponent<DummyTangentCreator>().filters = new[] { filter };
		EngineHost.Step();
		Assert.Equal(new[] { new Vector4(0, 0, 1, 0), new Vector4(0, 0, 1, 0), new Vector4(0, 0, 1, 0) }, mesh.tangents);
	}

	static byte[] wav(int samples)
	{
		var ms = new MemoryStream();
		var w = new BinaryWriter(ms);
		w.Write("RIFF".ToCharArray()); w.Write(36 + samples * 2); w.Write("WAVEfmt ".ToCharArray());
		w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
		w.Write("data".ToCharArray()); w.Write(samples * 2); w.Write(new byte[samples * 2]);
		return ms.ToArray();
	}

	[Fact]
	public void MGSLoaderReadsEachSoundSkippingHoles()
	{
		var root = Path.Combine(Path.GetTempPath(), "mgs-" + Guid.NewGuid());
		Directory.CreateDirectory(Path.Combine(root, "sounds", "g"));
		File.WriteAllBytes(Path.Combine(root, "sounds", "g", "a.wav"), wav(800));
		File.WriteAllBytes(Path.Combine(root, "sounds", "b.wav"), wav(400));
		Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", Path.Combine(root, "data"));
		try
		{
			var go = new GameObject("sounds");
			var data = go.AddComponent<MGSData>();
			data.soundInfos = new MGSData.SoundInfoList();
			data.soundInfos[0] = new MGSData.SoundInfo { name = "a", groupId = 1 };
			data.soundInfos[2] = new MGSData.SoundInfo { name = "b", groupId = 0 };
			data.groups = new MGSData.GroupList();
			data.groups[1] = new MGSData.group { name = "g" };
			var loader = go.AddComponent<MGSLoader>();
			loader.soundData = data;
			for (int i = 0; i < 300 && loader.enabled; i++)
			{
				EngineHost.Step();
				System.Threading.Thread.Sleep(5);
			}
			Assert.False(loader.enabled);
			Assert.Equal(0.1f, data.soundInfos[0].clipFromFile.length, 3);
			Assert.Equal(0.05f, data.soundInfos[2].clipFromFile.length, 3);
		}
		finally
		{
			Environment.SetEnvironmentVariable("ENGINE_DATA_PATH", null);
			Directory.Delete(root, true);
		}
	}

	[Fact]
	public void MGFullEffectCashPlaysAnEffectPastAHole()
	{
		var prefab = new GameObject("fx");
		prefab.SetActive(false);
		var effect = prefab.AddComponent<MGFullEffect>();
		effect.components = new MGFEComponent[0];
		effect.tr = prefab.transform;
		var cash = new GameObject("cash").AddComponent<MGFullEffectCash>();
		cash.effectList = new MGFullEffectCash.EffectList();
		cash.effectList[1] = new MGFullEffectCash.EffectInfo { effectRes = effect, initialCashCount = 1 };
		cash.effectList[3] = new MGFullEffectCash.EffectInfo();
		var parent = new GameObject("parent").transform;

		var played = cash.PlayEffect(1, parent, new Vector3(1, 2, 3));
		Assert.NotEqual(effect, played);
		Assert.True(played.gameObject.activeSelf);
		Assert.Equal(parent, played.tr.parent);
		Assert.Equal(new Vector3(1, 2, 3), played.tr.localPosition);
		Assert.Equal(1, played.id);
	}
}
