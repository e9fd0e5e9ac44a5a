/*
 * Exercises the sprite pipeline through the engine host. Sheets are built from a small test
 * texture with named frames in pixel coordinates, sprites are created against a sheet index, and
 * each test steps the host so sheets rebuild their quad buffers, animations advance and particles
 * fall. The constructor resets the host so every test starts with no leftover sheets or sprites,
 * which the sheet counts depend on. The helpers build the sheet and register frames, and the
 * animation helper samples the shown frame once per step.
 */
using System.Collections.Generic;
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
		// Frames run000.png to run004.png each cover the single pixel column matching their
		// number, so a frame's left edge reads back as its animation index.
		for (int i = 0; i < 5; i++) add(sheet, "run00" + i + ".png", i, 0, i + 1, 1);
		return sheet;
	}

	/// <summary>
	/// Keys and frames are parallel lists, so a name and its frame must be added together to keep
	/// their indexes aligned; coordinates are left, top, right and bottom in sheet pixels.
	/// </summary>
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
		// Quads are written four vertices each, farthest first: far at z 5 fills vertices 0 to 3
		// and near at z 1 starts at vertex 4, even though near was created first.
		Assert.Equal(5f, sheet.verts[0].z);
		Assert.Equal(1f, sheet.verts[4].z);
		// Frame b spans pixels 2..4 of the 4-wide texture, y from the top.
		Assert.Equal(new Vector2(.5f, 1), sheet.uv[0]);
		// The opposite corner: the right edge 4/4 gives u 1 and the bottom row 1, flipped, gives v
		// 0.
		Assert.Equal(new Vector2(1, 0), sheet.uv[2]);
		// Colours are per vertex, so each quad's first vertex carries its sprite's colour.
		Assert.Equal(far.color, sheet.colors[0]);
		Assert.Equal(near.color, sheet.colors[4]);

		// the engine's own sprite takes the frame's pixels, y from the bottom
		var engineSprite = far.generateUnitySprite();
		Assert.Same(sheet.material.mainTexture, engineSprite.sprite.texture);
		// Frame b in engine pixels: x 2, y 1 - 1 = 0 counted from the bottom, 2 wide and 1 high.
		Assert.Equal(new Rect(2, 0, 2, 1), engineSprite.sprite.rect);
		Assert.Equal(far.transform.position, engineSprite.transform.position);
	}

	[Fact]
	public void ReplicaSheetGivesItsOriginalsFramesAndDrawsItsOwnSprites()
	{
		var sheet = makeSheet();
		var replica = new GameObject("replica").AddComponent<ReplicaSpriteSheet>();
		replica.material = sheet.material;
		// The replica's index, not 0, routes the sprite to the replica sheet, which shares the
		// original's material.
		var sprite = Sprite.construct(replica.Index, "b");

		EngineHost.Step();

		// The first replica here gets index 10000; the frame still resolves by name from the
		// original sheet, yet only the replica counts the sprite as drawn.
		Assert.Equal(10000, replica.Index);
		Assert.True(sprite.Frame == sheet.getFrame("b"));
		Assert.Equal(1, replica.Count);
		Assert.Equal(0, sheet.Count);
	}

	// The pick samples the frame as it is drawn, in the texture's own pixels.
	[Fact]
	public void RayPickingHitsOpaquePixelsOnly()
	{
		var tex = new Texture2D(64, 64);
		for (int y = 0; y < 64; y++)
			for (int x = 0; x < 64; x++)
				tex.SetPixel(x, y, x < 32 && y >= 32 ? Color.white : Color.clear);
		var sheet = new GameObject("sheet").AddComponent<SpriteSheet>();
		sheet.material = new Material(Shader.Find("Unlit/Transparent")) { mainTexture = tex };
		add(sheet, "quarter", 0, 0, 64, 64);
		var sprite = Sprite.construct(0, "quarter");
		// At 100 pixels per unit the 64-pixel frame spans .64 units centred on the origin, so
		// these points sit at the centres of its top-left, bottom-left and top-right quadrants,
		// and each ray starts at z -10 heading into the sprite.
		Vector3 topLeft = new Vector3(-.16f, .16f, -10), bottomLeft = new Vector3(-.16f, -.16f, -10), topRight = new Vector3(.16f, .16f, -10);

		Assert.True(sprite.rayCast(new Ray(topLeft, Vector3.forward)).hit);
		Assert.False(sprite.rayCast(new Ray(bottomLeft, Vector3.forward)).hit);
		Assert.False(sprite.rayCast(new Ray(topRight, Vector3.forward)).hit);
		// x 1 lies beyond the half-width of .32, so this ray misses the sprite outright.
		Assert.False(sprite.rayCast(new Ray(new Vector3(1, 0, -10), Vector3.forward)).hit);
	}

	[Fact]
	public void CollidersTakeTheFrameSizeAndFrameNameHolderRestoresTheFrame()
	{
		var sheet = makeSheet();
		add(sheet, "big", 0, 0, 200, 100);
		var sprite = Sprite.construct(0, "big");
		sprite.addCollider();
		// 200 by 100 pixels become 2 by 1 units, and the box gets a depth of .1.
		Assert.Equal(new Vector3(2, 1, .1f), sprite.Collider.size);
		Assert.Equal(new Vector2(2, 1), sprite.addCollider2D().size);
		// Radius 1 is half of the 2-unit width.
		Assert.Equal(1f, sprite.addSphereCollider().radius);

		var holder = sprite.gameObject.AddComponent<FrameNameHolder>();
		holder.setFrameAndName(sprite);
		Assert.Equal("big", holder.frameName);
		sprite.setFrameName("a");
		EngineHost.Step();
		// Unity's overloaded == reports a destroyed component as null: within one step the holder
		// puts back the frame it recorded and removes itself.
		Assert.True(holder == null);
		Assert.True(sprite.Frame == sheet.getFrame("big"));
	}

	// Steps of 1.5 animation frames keep the picked indexes off integer boundaries.
	static int[] play(SpriteAnimation.PlayMode mode, int frames, SpriteAnimation.PlayMode? queued = null)
	{
		var sheet = makeSheet();
		var sprite = Sprite.construct(0, "run000.png");
		var anim = sprite.gameObject.AddComponent<SpriteAnimation>();
		int count = 0;
		// Registers run frames 0 to 4 from the sheet with the animation before an animation over
		// that range is added and started.
		SpriteAnimation.addFrames("run", 0, 4, ref count, 3, anim, sheet);
		anim.animations.Add(new SpriteAnimation.Animation(0, 4, mode));
		anim.playAnimationAt(1, 0);
		if (queued != null) anim.addToQueueAt(1, 0, queued.Value);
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
		// OneShot stops on the last index, 4, and holds it.
		Assert.Equal(new[] { 0, 1, 3, 4, 4, 4 }, play(SpriteAnimation.PlayMode.OneShot, 6));
	}

	[Fact]
	public void AnimationStepsFramesPingPongForthAndBackOnce()
	{
		// PingPong runs up to 3, comes back down and then holds 0 rather than repeating.
		Assert.Equal(new[] { 0, 1, 3, 3, 2, 0, 0, 0 }, play(SpriteAnimation.PlayMode.PingPong, 8));
	}

	[Fact]
	public void AnimationLoopsPingPongLoopsPlaysBackwardAndRunsItsQueue()
	{
		// Loop wraps past 4 to 1 instead of stopping.
		Assert.Equal(new[] { 0, 1, 3, 4, 1, 2, 4 }, play(SpriteAnimation.PlayMode.Loop, 7));
		// PingPongLoop turns back at 4 and heads up again after reaching 1.
		Assert.Equal(new[] { 0, 1, 3, 4, 2, 1, 1, 2 }, play(SpriteAnimation.PlayMode.PingPongLoop, 8));
		// Backward starts at 4 and ends holding 0.
		Assert.Equal(new[] { 4, 2, 1, 0, 0 }, play(SpriteAnimation.PlayMode.Backward, 5));
		// With Backward queued, the OneShot's held 4 hands over to a reverse run ending on 0.
		Assert.Equal(new[] { 0, 1, 3, 4, 4, 2, 1, 0, 0 }, play(SpriteAnimation.PlayMode.OneShot, 9, SpriteAnimation.PlayMode.Backward));
	}

	class Pieces : SpriteBomb
	{
		/// <summary>
		/// Exposes the inherited per-particle frame list so the test can read each piece's cell.
		/// </summary>
		public List<Rect> Frames { get { return frames; } }
	}

	[Fact]
	public void BombBreaksFrameIntoOneParticlePerCellThatFall()
	{
		var bomb = new GameObject("bomb").AddComponent<Pieces>();
		bomb.reset();
		var frame = new Frame { topLeft = new Vector2(20, 10), bottomRight = new Vector2(120, 60) };

		bomb.destroyg(Vector3.zero, 0, frame, Vector2.zero, Vector3.one, .3f);

		// 1 x 0.5 units in pieces of 0.3: 4 columns, 2 rows.
		Assert.Equal(8, bomb.Particles.Count);
		// each piece shows its own cell of the frame: the first the bottom left, the last the top right
		Assert.Equal(new Rect(20, 35, 25, 25), bomb.Frames[0]);
		// Cells are 100/4 = 25 by 50/2 = 25 pixels, so the last cell's left edge is 120 - 25 = 95
		// and its top is the frame's top, 10, while the first cell's top is 60 - 25 = 35.
		Assert.Equal(new Rect(95, 10, 25, 25), bomb.Frames[7]);
		var before = bomb.Particles[0];
		EngineHost.Step();
		var after = bomb.Particles[0];
		// In one 1/60 s step the velocity first gains a sixtieth of gravity, then the position
		// moves by the new velocity, which is why the x check uses the after value.
		Assert.Equal(before.velocity.y + Physics.gravity.y / 60f, after.velocity.y, 3);
		Assert.Equal(before.position.x + after.velocity.x / 60f, after.position.x, 3);

		// pieces are gone once their half second of life is spent
		EngineHost.Step(30);
		Assert.Empty(bomb.Particles);
		// Frames are removed along with their particles.
		Assert.Empty(bomb.Frames);
	}
}
