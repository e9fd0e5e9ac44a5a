using UnityEngine;
using Xunit;

public class SpriteTests
{
	public SpriteTests() { EngineHost.Reset(); }

	// A 4x1 sheet texture, left half opaque, right half clear; frames by name, in sheet pixels.
	static SpriteSheet makeSheet()
	{
		var tex = new Texture2D(4, 1);
		for (int x = 0; x < 4; x++) tex.SetPixel(x, 0, x < 2 ? Color.white : Color.clear);
		var sheet = new GameObject("sheet").AddComponent<SpriteSheet>();
		sheet.material = new Material(Shader.Find("Unlit/Transparent")) { mainTexture = tex };
		add(sheet, "a", 1, 0, 3, 1);
		add(sheet, "b", 2, 0, 4, 1);
		add(sheet, "all", 0, 0, 4096, 4096);
		for (int i = 0; i < 5; i++) add(sheet, "run00" + i + ".png", i, 0, i + 1, 1);
		return sheet;
	}

	static void add(SpriteSheet sheet, string name, float l, float t, float r, float b)
	{
		sheet.keys.Add(name);
		sheet.frames.Add(new Frame { topLeft = new Vector2(l, t), bottomRight = new Vector2(r, b) });
	}

	[Fact]
	public void SheetFillsQuadsBackToFrontWithFrameUvsAndColour()
	{
		var sheet = makeSheet();
		var near = Sprite.construct(0, "a", "near");
		var far = Sprite.construct(0, "b", "far");
		near.transform.position = new Vector3(0, 0, 1);
		far.transform.position = new Vector3(0, 0, 5);
		far.color = new Color(1, 0, 0, .5f);

		EngineHost.Step();

		Assert.True(far.Frame == sheet.getFrame("b"));
		Assert.Equal(2, sheet.Count);
		Assert.Equal(5f, sheet.verts[0].z);
		Assert.Equal(1f, sheet.verts[4].z);
		// Frame b spans pixels 2..4 of the 4-wide texture, y from the top.
		Assert.Equal(new Vector2(.5f, 1), sheet.uv[0]);
		Assert.Equal(new Vector2(1, 0), sheet.uv[2]);
		Assert.Equal(far.color, sheet.colors[0]);
		Assert.Equal(near.color, sheet.colors[4]);
	}

	[Fact]
	public void ReplicaSheetGivesItsOriginalsFramesAndDrawsItsOwnSprites()
	{
		var sheet = makeSheet();
		var replica = new GameObject("replica").AddComponent<ReplicaSpriteSheet>();
		replica.material = sheet.material;
		var sprite = Sprite.construct(replica.Index, "b");

		EngineHost.Step();

		Assert.Equal(10000, replica.Index);
		Assert.True(sprite.Frame == sheet.getFrame("b"));
		Assert.Equal(1, replica.Count);
		Assert.Equal(0, sheet.Count);
	}

	[Fact]
	public void RayPickingHitsOpaquePixelsOnly()
	{
		makeSheet();
		var sprite = Sprite.construct(0, "all");

		Assert.True(sprite.rayCast(new Ray(new Vector3(-10, 0, -10), Vector3.forward)).hit);
		Assert.False(sprite.rayCast(new Ray(new Vector3(15, 0, -10), Vector3.forward)).hit);
		Assert.False(sprite.rayCast(new Ray(new Vector3(30, 0, -10), Vector3.forward)).hit);
	}

	// Steps of 1.5 animation frames keep the picked indexes off integer boundaries.
	static int[] play(SpriteAnimation.PlayMode mode, int frames)
	{
		var sheet = makeSheet();
		var sprite = Sprite.construct(0, "run000.png");
		var anim = sprite.gameObject.AddComponent<SpriteAnimation>();
		int count = 0;
		SpriteAnimation.addFrames("run", 0, 4, ref count, 3, anim, sheet);
		anim.animations.Add(new SpriteAnimation.Animation(0, 4, mode));
		anim.playAnimationAt(1, 0);
		var shown = new int[frames];
		for (int i = 0; i < frames; i++)
		{
			EngineHost.Step(1, .025f);
			shown[i] = (int)sprite.Frame.topLeft.x;
		}
		return shown;
	}

	[Fact]
	public void AnimationStepsFramesOneShot()
	{
		Assert.Equal(new[] { 0, 1, 3, 4, 4, 4 }, play(SpriteAnimation.PlayMode.OneShot, 6));
	}

	[Fact]
	public void AnimationStepsFramesPingPongForthAndBackOnce()
	{
		Assert.Equal(new[] { 0, 1, 3, 3, 2, 0, 0, 0 }, play(SpriteAnimation.PlayMode.PingPong, 8));
	}

	[Fact]
	public void BombBreaksFrameIntoOneParticlePerCellThatFall()
	{
		var bomb = new GameObject("bomb").AddComponent<SpriteBomb>();
		bomb.reset();
		var frame = new Frame { topLeft = new Vector2(0, 0), bottomRight = new Vector2(100, 50) };

		bomb.destroyg(Vector3.zero, 0, frame, Vector2.zero, Vector3.one, .3f);

		// 1 x 0.5 units in pieces of 0.3: 4 columns, 2 rows.
		Assert.Equal(8, bomb.Particles.Count);
		var before = bomb.Particles[0];
		EngineHost.Step();
		var after = bomb.Particles[0];
		Assert.Equal(before.velocity.y + Physics.gravity.y / 60f, after.velocity.y, 3);
		Assert.Equal(before.position.x + after.velocity.x / 60f, after.position.x, 3);
	}
}
