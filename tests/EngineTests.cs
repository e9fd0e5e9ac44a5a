using UnityEngine;
using Xunit;

public class EngineTests
{
	public EngineTests() { EngineHost.Reset(); }

	public class Piece : MGFEComponent
	{
		public bool visible = true;
		public int plays, stops;
		public override void Play() { plays++; }
		public override void Stop() { stops++; }
		public override bool isVisible() { return visible; }
	}

	// job 13: ActionManager steps MoveTo on the fixed 0.02 s step, whatever the frame length
	[Fact]
	public void MoveToRunsOnTheFixedStep()
	{
		var go = new GameObject("mover");
		int finished = 0;
		var move = new MoveTo(0.5f, go.transform, new Vector3(10, 0, 0));
		move.onFinish += (s, e) => finished++;
		move.fire();
		EngineHost.Step(15);
		Assert.Equal(4.8f, go.transform.localPosition.x, 3);
		EngineHost.Step(1, 0.1f);
		Assert.Equal(6.8f, go.transform.localPosition.x, 3);
		EngineHost.Step(20);
		Assert.Equal(new Vector3(10, 0, 0), go.transform.localPosition);
		Assert.True(move.IsFinished);
		Assert.Equal(1, finished);
	}

	// Destroy waits for the end of the frame; then the target reads as null and MoveTo stops
	[Fact]
	public void DestroyedTargetIsNullAfterTheFrame()
	{
		var go = new GameObject("mover");
		var move = new MoveTo(1f, go.transform, new Vector3(10, 0, 0));
		move.fire();
		EngineHost.Step(3);
		Object.Destroy(go);
		Assert.True(go != null);
		float before = move.time;
		EngineHost.Step(1);
		Assert.True(move.time > before);
		Assert.True(go == null);
		Assert.False(go.transform);
		EngineHost.Step(1);
		Assert.True(move.IsFinished);
	}

	// Start runs before the first Update; nothing runs on an inactive object until it is activated
	[Fact]
	public void StartRunsBeforeFirstUpdate()
	{
		var target = new GameObject("target");
		target.transform.position = new Vector3(1, 0, 1);
		var eye = new GameObject("eye");
		eye.SetActive(false);
		var look = eye.AddComponent<EyeLookAtTarget>();
		look.target = target.transform;
		look.minLimits = new Vector2(-90, -90);
		look.maxLimits = new Vector2(90, 90);
		EngineHost.Step(1);
		Assert.Null(look.tr);
		eye.SetActive(true);
		EngineHost.Step(1);
		Assert.Equal(eye.transform, look.tr);
		Assert.Equal(45f, eye.transform.localEulerAngles.y, 2);
	}

	// a pooled effect is a clone whose references point into the clone: Awake and OnEnable play
	// the clone's pieces, and once none is visible it goes back to the pool, disabled
	[Fact]
	public void ClonedEffectPlaysItsOwnPieces()
	{
		var prefab = new GameObject("fx");
		prefab.SetActive(false);
		var child = new GameObject("piece");
		child.transform.parent = prefab.transform;
		var piece = child.AddComponent<Piece>();
		var fx = prefab.AddComponent<MGFullEffect>();
		fx.components = new MGFEComponent[] { piece };
		fx.tr = prefab.transform;
		var cash = new GameObject("pool").AddComponent<MGFullEffectCash>();
		cash.effectList = new MGFullEffectCash.EffectList();
		cash.effectList[0] = new MGFullEffectCash.EffectInfo { effectRes = fx, initialCashCount = 1 };
		var parent = new GameObject("parent").transform;

		var e = cash.PlayEffect(0, parent, new Vector3(1, 2, 3));
		var p = (Piece)e.components[0];
		Assert.NotSame(fx, e);
		Assert.Same(e.transform, p.transform.parent);
		Assert.Same(e.transform, e.tr);
		Assert.Same(parent, e.tr.parent);
		Assert.Equal(new Vector3(1, 2, 3), e.tr.localPosition);
		Assert.Equal(2, p.plays);
		Assert.Equal(0, piece.plays);

		p.visible = false;
		EngineHost.Step(1);
		Assert.False(e.gameObject.activeSelf);
		Assert.Equal("pool", e.tr.parent.name);
		Assert.Equal(1, p.stops);
		p.visible = true;
		Assert.Same(e, cash.PlayEffect(0, parent, Vector3.zero));
		Assert.Equal(3, p.plays);
	}
}
