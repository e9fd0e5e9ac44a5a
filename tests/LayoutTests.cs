/*
 * Builds a small layout tree under a main camera and checks where its nodes put their transforms
 * after each engine step. Each test resets the engine host, then makes the camera, the root and
 * two transforms a and b. It hands the root an init callback and steps once, so the callback runs
 * and the first layout happens. The tests then change the screen, a height, a child or the rating,
 * step again and derive the expected positions from the root layer's size.
 */
using UnityEngine;
using Xunit;

public class LayoutTests
{
	public LayoutTests()
	{
		EngineHost.Reset();
	}

	/// <summary>
	/// Set by buildTree and read by the tests; a and b exist before the init callback runs, so the
	/// callback can lay them out.
	/// </summary>
	ALRootLayout root;
	ALLinearLayout linear;
	Transform a, b;

	/// <summary>
	/// Puts a and b in a linear layout as Position items at ratio (.5, .5), the middle of each
	/// item's slot.
	/// </summary>
	void buildTree()
	{
		buildTree(r =>
		{
			linear = r.generateChild<ALLinearLayout>("linear");
			foreach (var t in new[] { a, b })
			{
				var item = linear.generateLayoutable(t);
				item.layoutMode = ALLayoutableTransform.LayoutMode.Position;
				item.positionRatio = new Vector2(.5f, .5f);
			}
		});
	}

	void buildTree(System.Action<ALRootLayout> onInit)
	{
		var cam = new GameObject("camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		root = new GameObject("root").AddComponent<ALRootLayout>();
		a = new GameObject("a").transform;
		b = new GameObject("b").transform;
		root.onInit = onInit;
		// This first step runs onInit and lays out the tree, so the tests can read positions
		// straight after it.
		EngineHost.Step();
	}

	[Fact]
	public void LinearLayoutStacksItemsFromTheTopOfTheLayer()
	{
		EngineHost.SetScreen(1080, 1920);
		buildTree();
		var size = root.layer.size;
		// At distance 5 a 60 degree camera sees 2 * 5 * tan(30) high.
		Assert.Equal(10 * Mathf.Tan(30 * Mathf.Deg2Rad), size.y, 4);
		Assert.Equal(size.y * 1080 / 1920, size.x, 3);
		// Each item gets a slot 1 high by default, stacked downwards from the top. a's middle is
		// top - 0.5 and b's is top - 1.5, and both sit at half the width.
		Assert.Equal(new Vector2(size.x / 2, size.y - .5f), (Vector2)a.localPosition);
		Assert.Equal(new Vector2(size.x / 2, size.y - 1.5f), (Vector2)b.localPosition);
		// The root sits at the camera's left-bottom corner, so the top item is at the screen's top.
		Assert.Equal(0f, a.position.x, 4);
		Assert.Equal(size.y / 2 - .5f, a.position.y, 4);
	}

	[Fact]
	public void AnAspectChangeLaysOutAgain()
	{
		EngineHost.SetScreen(1080, 1920);
		buildTree();
		// Turning the screen keeps the layer height and widens the layer to height * 1920 / 1080.
		// The next step lays the tree out again, so both items move to the new half width.
		EngineHost.SetScreen(1920, 1080);
		EngineHost.Step();
		var size = root.layer.size;
		Assert.Equal(10 * Mathf.Tan(30 * Mathf.Deg2Rad) * 1920 / 1080, size.x, 3);
		Assert.Equal(size.x / 2, a.localPosition.x, 4);
		Assert.Equal(size.x / 2, b.localPosition.x, 4);
	}

	[Fact]
	public void ADirtyNodeIsLaidOutOnTheNextFrame()
	{
		buildTree();
		var top = root.layer.size.y;
		// Making a 2 high changes nothing until the next step, so b is still at top - 1.5 here.
		// After the step a's middle is top - 1 and b's slot starts 2 down, which puts b's middle
		// at top - 2.5.
		linear.setHeight(0, 2);
		linear.Dirty = true;
		Assert.Equal(top - 1.5f, b.localPosition.y, 4);
		EngineHost.Step();
		Assert.Equal(top - 1f, a.localPosition.y, 4);
		Assert.Equal(top - 2.5f, b.localPosition.y, 4);
	}

	// A destroyed child is dropped with its height, so the children after it move up.
	[Fact]
	public void ADestroyedChildIsDroppedWithItsHeight()
	{
		Transform c = new GameObject("c").transform, d = new GameObject("d").transform;
		buildTree(r =>
		{
			linear = r.generateChild<ALLinearLayout>("linear");
			foreach (var t in new[] { a, b, c, d })
				linear.generateLayoutable(t).layoutMode = ALLayoutableTransform.LayoutMode.Position;
			linear.setHeight(1, 2);
			linear.setHeight(2, 1.5f);
			linear.setHeight(3, .5f);
		});
		var top = root.layer.size.y;
		// Heights are 1 for a by default, then 2 for b, 1.5 for c and 0.5 for d, and with no ratio
		// set each item sits at its slot's bottom. The first step lets the destroy take effect and
		// the second lays the tree out again. c now follows a, from 1 to 2.5 below the top, and d
		// ends 3 below it. With b's 2 still counted they would be at 4.5 and 5.
		Object.Destroy(b.gameObject);
		EngineHost.Step();
		linear.Dirty = true;
		EngineHost.Step();
		Assert.Equal(top - 1, a.localPosition.y, 4);
		Assert.Equal(top - 2.5f, c.localPosition.y, 4);
		Assert.Equal(top - 3, d.localPosition.y, 4);
	}

	// The centre layout sits at its frame's centre, scaled, and gives its children a frame around
	// it; a sprite places itself by positionRatio; a prefab is laid out as a new instance.
	[Fact]
	public void CenterLayoutPlacesSpritesAndPrefabInstances()
	{
		var sheet = new GameObject("sheet").AddComponent<SpriteSheet>();
		sheet.material = new Material((Shader)null) { mainTexture = new Texture2D(64, 64) };
		var prefab = new GameObject("prefab").AddComponent<BoxCollider>();
		ALCenterLayout center = null;
		ALSprite sprite = null;
		ALLayoutableTransform placed = null;
		buildTree(r =>
		{
			center = r.generateChild<ALCenterLayout>("center");
			center.overrideLayoutArgs = args => { args.scale = 2; return args; };
			sprite = center.generateSprite(sheet.Index, new Frame { bottomRight = new Vector2(10, 10) }, "sprite");
			sprite.layoutMode = ALLayoutableTransform.LayoutMode.Position | ALLayoutableTransform.LayoutMode.AutoScale;
			sprite.positionRatio = new Vector2(1, 0);
			sprite.scale = 3;
			placed = center.generateLayoutableFromPrefab(prefab);
			placed.layoutMode = ALLayoutableTransform.LayoutMode.Position;
			placed.positionRatio = new Vector2(.5f, .5f);
		});
		// The centre layout is scaled 2, so the children's frame, centred on it, is half the layer
		// in local units. Ratio (1, 0) puts the sprite at the right edge, size.x / 4, and at the
		// bottom edge, -size.y / 4. The prefab's copy, at ratio (.5, .5), lands at the local
		// origin. AutoScale gives the sprite its own scale of 3.
		var size = root.layer.size;
		Assert.Equal(new Vector2(size.x / 2, size.y / 2), (Vector2)center.transform.localPosition);
		Assert.Equal(Vector3.one * 2, center.transform.localScale);
		Assert.Equal(size.x / 4, sprite.transform.localPosition.x, 4);
		Assert.Equal(-size.y / 4, sprite.transform.localPosition.y, 4);
		Assert.Equal(Vector3.one * 3, sprite.transform.localScale);
		Assert.NotSame(prefab, placed.mainComponent);
		Assert.Same(center.transform, placed.tr.parent);
		Assert.Equal(Vector2.zero, (Vector2)placed.tr.localPosition);
		// The prefab itself stays unparented; only its new instance joins the tree.
		Assert.Null(prefab.transform.parent);
	}

	[Fact]
	public void RatingBarSpreadsStarPairsAndDropsExtraStars()
	{
		var sheet = new GameObject("sheet").AddComponent<SpriteSheet>();
		sheet.material = new Material((Shader)null) { mainTexture = new Texture2D(64, 64) };
		var star = new Frame { bottomRight = new Vector2(10, 10) };
		ALRatingBar bar = null;
		buildTree(r =>
		{
			bar = r.generateChild<ALRatingBar>("bar");
			bar.setImages(sheet.Index, star, star);
			// a rating set before any star exists
			bar.Rating = 2;
			bar.MaxRating = 4;
		});
		// MaxRating 4 gives 4 pairs of sprites, 8 in all, and pair k is centred at (k + .5) * w /
		// 4, so both sprites of a pair share one x. The rating of 2, set before any star existed,
		// still reaches them: the second sprite of each of the first two pairs is on.
		var stars = bar.GetComponentsInChildren<ALSprite>();
		Assert.Equal(8, stars.Length);
		var w = root.layer.size.x;
		for (int i = 0; i < 8; i++)
			Assert.Equal((i / 2 + .5f) * w / 4, stars[i].transform.localPosition.x, 4);
		Assert.Equal(new[] { true, true, false, false }, new[] { stars[1].enabled, stars[3].enabled, stars[5].enabled, stars[7].enabled });

		// Cutting the maximum to 2 drops the extra pairs and spreads the rest over halves. Pair 1,
		// which holds stars[2], moves to (1 + .5) * w / 2 = .75 * w.
		bar.MaxRating = 2;
		EngineHost.Step();
		Assert.Equal(4, bar.GetComponentsInChildren<ALSprite>().Length);
		Assert.Equal(.75f * w, stars[2].transform.localPosition.x, 4);

		// a rating above the maximum fills every star
		bar.Rating = 3;
		Assert.True(stars[1].enabled && stars[3].enabled);
	}
}
