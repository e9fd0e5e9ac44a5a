/*
 * Checks single components of the app and its library. Each test builds a few game objects, drives
 * the engine host frame by frame with EngineHost.Step and simulated mouse or touch input, and then
 * checks events, transforms, meshes and materials. The helpers below make active objects, a camera
 * tagged MainCamera, triangle meshes and unlit materials. Tests whose results arrive in the
 * background borrow SceneTests.until, which steps frames in real time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Vuforia;
using Xunit;

public class LibraryTests
{
	/// <summary>
	/// xUnit makes a new instance for every fact, so each test starts from a freshly reset engine
	/// host.
	/// </summary>
	public LibraryTests() { EngineHost.Reset(); }

	/// <summary>
	/// Maps an Euler angle into -180..180 for comparison. C#'s % keeps the sign, so 340 gives -20
	/// and -200 gives 160.
	/// </summary>
	static float signedAngle(float a)
	{
		a %= 360;
		return a > 180 ? a - 360 : a < -180 ? a + 360 : a;
	}

	static GameObject Go(string name = "go", bool active = true)
	{
		var g = new GameObject(name);
		g.SetActive(active);
		return g;
	}

	static Camera MainCamera()
	{
		var c = Go("camera").AddComponent<Camera>();
		c.tag = "MainCamera";
		return c;
	}

	/// <summary>
	/// Each run of three vertices becomes one triangle, indexed in vertex order, so the vertex
	/// count must be a multiple of three.
	/// </summary>
	static Mesh Quads(params Vector3[] verts)
	{
		var tris = new int[verts.Length];
		for (int i = 0; i < tris.Length; i++) tris[i] = i;
		return new Mesh { vertices = verts, triangles = tris };
	}

	static Material Mat() { return new Material(Shader.Find("Unlit/Texture")); }

	[Fact]
	public void MainMenuStartSavesDownloadedLocationsWithoutFirstCharacter()
	{
		var file = Path.Combine(Path.GetTempPath(), "library-tests-locations.txt");
		var json = "{\"locations\":[{\"name\":\"Harbour\",\"subName\":\"pier\",\"latitude\":1.5,\"longitude\":2}]}";
		// The file holds one extra leading character before the JSON, and the assert below expects
		// the menu to drop it before saving.
		File.WriteAllText(file, "#" + json);
		var data = MapLocationData.Shared;
		var old = data.ServerAdres;
		// ServerAdres belongs to the shared MapLocationData. It points at the local file only for
		// this test and is restored in finally.
		data.ServerAdres = new Uri(file).AbsoluteUri;
		try
		{
			Go("ag").AddComponent<AGManager>();
			var menu = Go("menu");
			menu.AddComponent<MainMenuManager>().background = menu.AddComponent<UITexture>();
			// The download completes in the background, so frames are stepped until the key
			// appears or five seconds pass.
			SceneTests.until(() => PlayerPrefs.HasKey(MapLocationData.MAP_LOCATIONS_KEY));
			var saved = PlayerPrefs.GetString(MapLocationData.MAP_LOCATIONS_KEY);
			Assert.Equal(json, saved);
			var loc = MapLocationData.deserialize(saved)[0];
			Assert.Equal("Harbour", loc.name);
			Assert.Equal(1.5f, loc.latitude);
		}
		finally { data.ServerAdres = old; }
	}

	[Fact]
	public void ActionSequenceRunsInOrderFinishesOnceStopsAndResets()
	{
		var tr = Go().transform;
		var log = new List<string>();
		// Move takes 0.1 s. Three steps of 0.05 s (0.15 s) finish it and fire the immediate call
		// at x = 1, but leave the 0.1 s wait unfinished, so the sequence is still running.
		var move = new MoveTo(0.1f, tr, new Vector3(1, 0, 0));
		var call = new ImmediateCall();
		var wait = new WaitSec(0.1f);
		move.onFinish += (s, e) => log.Add("move");
		call.onFinish += (s, e) => log.Add("call " + tr.localPosition.x);
		wait.onFinish += (s, e) => log.Add("wait");
		var seq = new ActionSequence();
		seq.sequence.AddRange(new IAction[] { move, call, wait });
		int finished = 0;
		seq.onFinish += (s, e) => finished++;
		seq.fire();
		EngineHost.Step(3, 0.05f);
		Assert.Equal(new[] { "move", "call 1" }, log);
		Assert.True(seq.IsRunning);
		EngineHost.Step(10, 0.05f);
		Assert.Equal(new[] { "move", "call 1", "wait" }, log);
		Assert.Equal(1, finished);
		Assert.False(seq.IsRunning);

		var slow = new ActionSequence();
		// This 1 s move is stopped after ten 0.05 s steps, so it sits partway, hence the loose
		// 1..4 range. Stopping raises no onFinish, and 40 more steps leave the position unchanged.
		slow.sequence.Add(new MoveTo(1f, tr, new Vector3(1, 5, 0)));
		slow.onFinish += (s, e) => finished++;
		slow.fire();
		EngineHost.Step(10, 0.05f);
		slow.stop();
		Assert.False(slow.IsRunning);
		var y = tr.localPosition.y;
		Assert.InRange(y, 1f, 4f);
		EngineHost.Step(40, 0.05f);
		Assert.Equal(y, tr.localPosition.y);
		Assert.Equal(1, finished);

		// reset empties the sequence and starts it over from the first action
		slow.reset();
		Assert.Empty(slow.sequence);
		slow.sequence.Add(new MoveTo(0.1f, tr, new Vector3(2, 0, 0)));
		slow.fire();
		// The new 0.1 s move ends within ten steps. This is slow's only finish, and it brings the
		// shared count to 2.
		EngineHost.Step(10, 0.05f);
		Assert.Equal(new Vector3(2, 0, 0), tr.localPosition);
		Assert.Equal(2, finished);
	}

	/// <summary>
	/// The button sits 10 units in front of a camera at the origin and has a box collider, so a ray
	/// through the screen centre hits it. Every button built here overlaps the others.
	/// </summary>
	static Button4 Button(string name, int priority, bool hold, List<string> log)
	{
		var g = Go(name);
		g.transform.position = new Vector3(0, 0, 10);
		g.AddComponent<BoxCollider>();
		var b = g.AddComponent<Button4>();
		b.Priority = priority;
		b.holdInput = hold;
		b.onPress += (s, e) => log.Add("press " + name);
		b.onClick += (s, e) => log.Add("click " + name);
		return b;
	}

	[Fact]
	public void ButtonManagerOffersPressByPriorityUntilHoldInput()
	{
		MainCamera();
		var log = new List<string>();
		var c = Button("c", 3, true, log);
		var b = Button("b", 2, true, log);
		Button("a", 1, false, log);
		EngineHost.Step();
		var centre = new Vector3(540, 960, 0);
		EngineHost.MouseDown(centre);
		EngineHost.Step();
		Assert.Equal(new[] { "press a", "press b" }, log);
		Assert.False(c.Pressed);
		EngineHost.MouseUp(centre);
		EngineHost.Step();
		Assert.Equal(new[] { "press a", "press b", "click a", "click b" }, log);

		log.Clear();
		// The same press and click order must hold for a touch that goes Began then Ended over two
		// frames. SetTouches with no arguments clears the touches afterwards.
		var t = new Touch { fingerId = 3, position = centre, phase = TouchPhase.Began };
		EngineHost.SetTouches(t);
		EngineHost.Step();
		t.phase = TouchPhase.Ended;
		EngineHost.SetTouches(t);
		EngineHost.Step();
		EngineHost.SetTouches();
		Assert.Equal(new[] { "press a", "press b", "click a", "click b" }, log);

		// a touch the system cancels releases its buttons without a click
		log.Clear();
		t.phase = TouchPhase.Began;
		EngineHost.SetTouches(t);
		EngineHost.Step();
		t.phase = TouchPhase.Canceled;
		EngineHost.SetTouches(t);
		EngineHost.Step();
		EngineHost.SetTouches();
		Assert.Equal(new[] { "press a", "press b" }, log);
		Assert.False(b.Pressed);
	}

	[Fact]
	public void DragPastLooseFocusDistanceCancelsWithoutClick()
	{
		MainCamera();
		var log = new List<string>();
		var b = Button("b", 1, true, log);
		// The release distance is tiny, so dragging from the centre to (1000, 1800) drops the
		// press with one onRelease. No click follows, even though the mouse is let go back over
		// the button.
		b.minLooseFocusDistance = 0.1f;
		int released = 0;
		b.onRelease += (s, e) => released++;
		EngineHost.Step();
		EngineHost.MouseDown(new Vector3(540, 960, 0));
		EngineHost.Step();
		Assert.True(b.Pressed);
		EngineHost.MouseMove(new Vector3(1000, 1800, 0));
		EngineHost.Step();
		Assert.False(b.Pressed);
		EngineHost.MouseUp(new Vector3(540, 960, 0));
		EngineHost.Step();
		Assert.Equal(new[] { "press b" }, log);
		Assert.Equal(1, released);
	}

	[Fact]
	public void Button2DClicksWhenPressStartsOnItsScreenRect()
	{
		EngineHost.Platform = RuntimePlatform.WindowsPlayer;
		var g = Go("b2d");
		g.transform.position = new Vector3(0.5f, 0.5f, 0);
		// With zero scale, the texture's screen rect comes only from pixelInset: 100 by 100 pixels
		// around viewport (0.5, 0.5). Only the second press, (560, 980), lies inside it, hence one
		// click.
		g.transform.localScale = Vector3.zero;
		g.AddComponent<GUITexture>().pixelInset = new Rect(-50, -50, 100, 100);
		var button = g.AddComponent<Button2D>();
		int clicks = 0;
		button.onClick += (s, e) => clicks++;
		EngineHost.Step();
		foreach (var p in new[] { new Vector3(100, 100, 0), new Vector3(560, 980, 0) })
		{
			EngineHost.MouseDown(p);
			EngineHost.Step();
			EngineHost.MouseUp(p);
			EngineHost.Step();
		}
		Assert.Equal(1, clicks);
	}

	[Fact] // the pool skips a hole in the list
	public void PooledEffectPlaysStopsAndReturnsToPoolForReuse()
	{
		// The prefab stays inactive so it never plays itself, and PlayEffect must hand out an
		// active copy of it.
		var prefab = Go("fx", false);
		var anim = prefab.AddComponent<Animation>();
		anim.clip = new AnimationClip();
		var fa = prefab.AddComponent<MGFEAnimation>();
		fa.anim = anim;
		var fp = prefab.AddComponent<MGFEParticleSystem>();
		fp.system = prefab.AddComponent<ParticleSystem>();
		fp.system.loop = false;
		// A one-shot 0.1 s particle system, so the effect ends within the ten steps below. It then
		// goes back to the cash inactive, detached from its parent and with its animation stopped.
		fp.system.duration = 0.1f;
		var fe = prefab.AddComponent<MGFullEffect>();
		fe.tr = prefab.transform;
		fe.components = new MGFEComponent[] { fa, fp };
		var cash = Go("cash").AddComponent<MGFullEffectCash>();
		cash.effectList = new MGFullEffectCash.EffectList();
		// Index 1 holds the effect with one copy made ahead, index 3 holds an empty entry, and
		// indices 0 and 2 are never set.
		cash.effectList[1] = new MGFullEffectCash.EffectInfo { effectRes = fe, initialCashCount = 1 };
		cash.effectList[3] = new MGFullEffectCash.EffectInfo();
		var parent = Go("parent").transform;

		var e = cash.PlayEffect(1, parent, new Vector3(1, 2, 3));
		Assert.NotSame(fe, e);
		Assert.Equal(1, e.id);
		Assert.True(e.gameObject.activeInHierarchy);
		Assert.Equal(parent, e.tr.parent);
		Assert.Equal(new Vector3(1, 2, 3), e.tr.localPosition);
		var ps = e.GetComponent<ParticleSystem>();
		Assert.True(e.GetComponent<Animation>().isPlaying);
		Assert.True(ps.isPlaying);
		EngineHost.Step();
		Assert.True(e.gameObject.activeSelf);
		EngineHost.Step(10);
		Assert.False(e.gameObject.activeSelf);
		Assert.NotEqual(parent, e.tr.parent);
		Assert.False(e.GetComponent<Animation>().isPlaying);
		// The same object comes back, so the pool reused the finished copy, and playing it
		// restarts its particles.
		var again = cash.PlayEffect(1, parent, Vector3.zero);
		Assert.Same(e, again);
		Assert.True(ps.isPlaying);
	}

	[Fact]
	public void RopesInOneFrameUseTwoMeshesReachingTheirLength()
	{
		EngineHost.Step();
		var mat = Mat();
		MGLineDrawer.drawRope(Vector3.zero, new Vector3(3, 4, 0), mat, Color.white, new Vector2(1, 2));
		MGLineDrawer.drawRope(Vector3.one, new Vector3(1, 3, 1), mat, Color.white, new Vector2(1, 2));
		// inUse is a private static collection of MGLineDrawer, read by reflection. Each element
		// exposes its mesh in a public field.
		var inUse = (System.Collections.IEnumerable)typeof(MGLineDrawer)
			.GetField("inUse", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
		var meshes = new List<Mesh>();
		foreach (var el in inUse)
			meshes.Add((Mesh)el.GetType().GetField("mesh").GetValue(el));
		// Two ropes drawn in the same frame must each get their own mesh.
		Assert.Equal(2, meshes.Count);
		Assert.NotSame(meshes[0], meshes[1]);
		Assert.Equal(new Vector3(-0.5f, 2, 0), meshes[0].vertices[2]);
		Assert.Equal(new Vector2(1, 1), meshes[0].uv[2]);
		Assert.Equal(new Vector3(0.5f, 5, 0), meshes[1].vertices[3]);
		Assert.Equal(new Vector2(2.5f, 0), meshes[1].uv[3]);
	}

	[Fact]
	public void GradientMeshHasTwoVerticesPerStopAndSixIndicesPerBand()
	{
		var cols = new[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) };
		// Three stops at 0, 0.5 and 1 of a 2 by 10 size give rows at y 0, 5 and 10. Each row has
		// one vertex at x 0 and one at x 2, both coloured by that row's stop.
		var mesh = GradientGenerator.generateMesh(cols, new[] { 0f, 0.5f, 1f }, new Vector2(2, 10));
		Assert.Equal(new[] { Vector3.zero, new Vector3(2, 0, 0), new Vector3(0, 5, 0), new Vector3(2, 5, 0), new Vector3(0, 10, 0), new Vector3(2, 10, 0) }, mesh.vertices);
		Assert.Equal(new[] { cols[0], cols[0], cols[1], cols[1], cols[2], cols[2] }, mesh.colors);
		// Each band between neighbouring rows adds triangles (i, i+1, i+2) and (i+1, i+2, i+3),
		// with i stepping by 2. So n stops give 6(n-1) indices, and a single stop gives none.
		Assert.Equal(new[] { 0, 1, 2, 1, 2, 3, 2, 3, 4, 3, 4, 5 }, mesh.triangles);
		Assert.Empty(GradientGenerator.generateMesh(new[] { cols[0] }, new[] { 0f }, Vector2.one).triangles);

		Vector2 size;
		// The built object reports the full size and carries a mesh with the same six vertices.
		var tr = GradientGenerator.contruct(cols, new[] { 0f, 0.5f, 1f }, new Vector2(2, 10)).generateObject(out size);
		Assert.Equal(new Vector2(2, 10), size);
		Assert.Equal(6, tr.GetComponent<MeshFilter>().sharedMesh.vertexCount);
		Assert.Equal(2890, tr.GetComponent<MeshRenderer>().sharedMaterial.renderQueue);
	}

	[Fact]
	public void EyeLooksAtTargetWithinItsLimits()
	{
		// The eye sits at the origin. Facing the target at (10, 10, 10) needs a pitch of about
		// -35.3 degrees and a yaw of 45, which the limits clip to -20 and 30.
		var eye = Go("eye").AddComponent<EyeLookAtTarget>();
		eye.target = Go("target").transform;
		eye.minLimits = new Vector2(-20, -30);
		eye.maxLimits = new Vector2(20, 30);
		eye.target.position = new Vector3(10, 10, 10);
		EngineHost.Step();
		var e = eye.transform.localEulerAngles;
		Assert.Equal(-20f, signedAngle(e.x), 3);
		Assert.Equal(30f, signedAngle(e.y), 3);
		// A target 1 below and 10 ahead asks for atan(1/10), about 5.71 degrees, which is inside
		// the limits. The angle is positive because a positive x rotation tilts the view downward.
		eye.target.position = new Vector3(0, -1, 10);
		EngineHost.Step();
		Assert.Equal(5.71f, signedAngle(eye.transform.localEulerAngles.x), 2);
	}

	[Fact]
	public void OrderTransparentTrianglesSortsFarFirstOnEightiethFrame()
	{
		var g = Go("mesh");
		var mf = g.AddComponent<MeshFilter>();
		// The first triangle lies at z 1 and the second at z 5, seen from a camera object at the
		// origin. Far-first order therefore puts indices 3, 4, 5 ahead.
		mf.mesh = Quads(new Vector3(0, 0, 1), new Vector3(1, 0, 1), new Vector3(0, 1, 1), new Vector3(0, 0, 5), new Vector3(1, 0, 5), new Vector3(0, 1, 5));
		g.AddComponent<MeshRenderer>();
		g.AddComponent<OrderTransparentTriangles>().cam = Go("cam").transform;
		// Nothing is reordered during the first 79 frames; the 80th frame sorts.
		EngineHost.Step(79);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, mf.mesh.triangles);
		EngineHost.Step();
		Assert.Equal(new[] { 3, 4, 5, 0, 1, 2 }, mf.mesh.triangles);

		// triangles at one distance keep one order from sort to sort
		var h = Go("level");
		var hf = h.AddComponent<MeshFilter>();
		var same = new Vector3[12];
		// All four triangles lie at z 1 and the camera is the object itself, so their distances
		// tie, and the order from one sort must survive the next.
		for (int i = 0; i < same.Length; i++) same[i] = new Vector3(i % 3, 1, 1);
		hf.mesh = Quads(same);
		h.AddComponent<MeshRenderer>();
		h.AddComponent<OrderTransparentTriangles>().cam = h.transform;
		EngineHost.Step(80);
		var sorted = hf.mesh.triangles;
		EngineHost.Step(80);
		Assert.Equal(sorted, hf.mesh.triangles);
	}

	[Fact]
	public void RenderQueueSetterAndVertHandler()
	{
		// The object starts inactive, so the group is in place before the setter runs on
		// activation. Queue 5 ends up as 3005 on the shared material.
		var g = Go("queue", false);
		var rend = g.AddComponent<MeshRenderer>();
		rend.sharedMaterial = Mat();
		g.AddComponent<RenderQueueSetter>().groups = new[] { new RenderQueueSetter.Group { rend = rend, queue = 5 } };
		g.SetActive(true);
		Assert.Equal(3005, rend.sharedMaterial.renderQueue);

		var v = Go("verts");
		v.transform.position = new Vector3(1, 2, 3);
		var mf = v.AddComponent<MeshFilter>();
		mf.mesh = Quads(Vector3.zero, Vector3.right, Vector3.up);
		v.AddComponent<VertHandler>();
		// Makes one handle child per vertex, placed at that vertex in world space: vertex (1, 0,
		// 0) on an object at (1, 2, 3) gives (2, 2, 3).
		Assert.Equal(3, v.transform.childCount);
		Assert.Equal(new Vector3(2, 2, 3), v.transform.GetChild(1).position);
		// On the next frame the handle's local position is written back into vertex 1.
		v.transform.GetChild(1).localPosition = new Vector3(4, 0, 0);
		EngineHost.Step();
		Assert.Equal(new Vector3(4, 0, 0), mf.mesh.vertices[1]);

		// a second handler moves only its own mesh, and disabling it leaves the first one's handles
		var w = Go("other verts");
		w.AddComponent<MeshFilter>().mesh = Quads(Vector3.zero, Vector3.up, Vector3.one);
		var other = w.AddComponent<VertHandler>();
		// The second handler leaves its own vertex 1 at Vector3.up. Disabling it must not touch
		// the first object's three handles or its moved vertex.
		EngineHost.Step();
		Assert.Equal(Vector3.up, w.GetComponent<MeshFilter>().mesh.vertices[1]);
		other.enabled = false;
		EngineHost.Step();
		Assert.Equal(3, v.transform.childCount);
		Assert.Equal(new Vector3(4, 0, 0), mf.mesh.vertices[1]);
	}

	class Clickable : GUIComponent
	{
		/// <summary>
		/// Makes the protected mouseOffset callable from the test.
		/// </summary>
		public bool offset(out Vector2 o, Vector3 mouse) { return mouseOffset(out o, mouse); }
	}

	class Receiver : SlotfulComponent
	{
		public List<string> got = new List<string>();
		/// <summary>
		/// Records each input as slot, a colon, then the data.
		/// </summary>
		public override void handleInput(int slot, object data) { got.Add(slot + ":" + data); }
	}

	[Fact]
	public void LoadingWidgetGuiOffsetAndTriggerHandler()
	{
		var lw = Go("loading").AddComponent<LoadingWidget>();
		lw.widget = Go("spinner").AddComponent<UIWidget>();
		// One step of 0.125 s turns the spinner to -90 degrees about z, a rate of 720 degrees a
		// second in that direction.
		EngineHost.Step(1, 0.125f);
		Assert.Equal(-90f, signedAngle(lw.widget.cachedTransform.localEulerAngles.z), 2);
		lw.setEnabled(false);
		// setEnabled(false) deactivates the widget's own game object.
		Assert.False(lw.gameObject.activeSelf);

		MainCamera();
		var layer = Go("layer").AddComponent<Layer>();
		layer.Z = 10;
		var gc = Go("gui").AddComponent<Clickable>();
		gc.parent = layer;
		// The element sits at (1, 1) in a layer at depth 10. A click at the screen centre yields
		// an offset of half the layer's size less 1 on each axis, while a click at the screen
		// corner misses the 100 by 100 bounds.
		gc.transform.localPosition = new Vector3(1, 1, 0);
		gc.bounds = new Rect(0, 0, 100, 100);
		Vector2 o;
		Assert.True(gc.offset(out o, new Vector3(540, 960, 0)));
		Assert.Equal(layer.size.x / 2 - 1, o.x, 3);
		Assert.Equal(layer.size.y / 2 - 1, o.y, 3);
		Assert.False(gc.offset(out o, Vector3.zero));

		var rec = Go("slot").AddComponent<Receiver>();
		// Trigger 0 has one connection, to port 2 of the receiver. Trigger 1 has no list, so
		// firing it must deliver nothing.
		var th = new SlotfulComponent.TriggerHandler
		{
			connections = new[] { new SlotfulComponent.ConnectionList { connections = new[] { new SlotfulComponent.Connection { target = rec, inputPort = 2 } } } }
		};
		th.fireTrigger(0, "hello");
		th.fireTrigger(1, "lost");
		Assert.Equal(new[] { "2:hello" }, rec.got);
	}

	[Fact]
	public void EditorRectDrawerRemovesItselfOnlyWhenPlaying()
	{
		var g = Go("rect");
		g.AddComponent<EditorRectDrawer>();
		// In play mode the drawer removes itself within its first frame; with IsPlaying false it
		// stays.
		EngineHost.Step();
		Assert.True(g.GetComponent<EditorRectDrawer>() == null);
		EngineHost.IsPlaying = false;
		g.AddComponent<EditorRectDrawer>();
		EngineHost.Step();
		Assert.True(g.GetComponent<EditorRectDrawer>() != null);
	}

	[Fact]
	public void QcarBehaviourPicksAndroidPlayerAndSetsFactory()
	{
		// The factory is cleared first, so the instance checked below can only be the one
		// QCARBehaviour set.
		BehaviourComponentFactory.Instance = null;
		var q = Go("ar").AddComponent<QCARBehaviour>();
		Assert.IsType<AndroidUnityPlayer>(q.UnityPlayer);
		Assert.NotNull(q.GetComponent<ComponentFactoryStarterBehaviour>());
		Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
	}

	[Fact]
	public void MaskOutCoversEverySlotAndTurnOffWordDropsText()
	{
		var mask = Mat();
		var g = Go("mask");
		var rend = g.AddComponent<MeshRenderer>();
		rend.sharedMaterials = new[] { Mat(), Mat(), Mat() };
		g.AddComponent<MaskOutBehaviour>().maskMaterial = mask;
		// After one frame, every material slot of the renderer holds the mask material.
		EngineHost.Step();
		Assert.Equal(new[] { mask, mask, mask }, rend.sharedMaterials);

		var w = Go("word");
		w.AddComponent<MeshRenderer>();
		Go("Text").transform.parent = w.transform;
		Go("Other").transform.parent = w.transform;
		w.AddComponent<TurnOffWordBehaviour>();
		// The behaviour removes the renderer and the child named Text, and leaves other children
		// in place.
		EngineHost.Step();
		Assert.True(w.GetComponent<MeshRenderer>() == null);
		Assert.Null(w.transform.FindChild("Text"));
		Assert.NotNull(w.transform.FindChild("Other"));
	}

	[Fact]
	public void ConstructMakesEmptyResourceAssets()
	{
		// construct yields empty lists rather than nulls on both assets.
		Assert.Empty(MGGeneratedResourceController.construct().generators);
		Assert.Empty(ObjectsToCash.Construct().objList);
	}
}
