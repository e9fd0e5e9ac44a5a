/*
 * Drives ToonBoom animations through the engine host at one step per animation frame, checking the
 * state queue, looping, playback speed, event callbacks and a pooled effect that delays, plays and
 * then returns its object. Each animation comes from the shared builder, which adds the renderer
 * before the animation and hands it the two-clip data.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ToonBoomTests
{
	public ToonBoomTests() { EngineHost.Reset(); }

	// Two clips at 60 frames a second, so one engine frame is one animation frame; clip 1 has an
	// event at frame 2.
	static TBData data()
	{
		var info = new TBData.AnimationInfo { frameRate = 60 };
		info.animations = new[] {
			new TBData.AnimationInfo.Clip { frameCount = 6 },
			new TBData.AnimationInfo.Clip { frameCount = 10, eventFrames = new[] { 8, 2 } },
		};
		return new TBData { animationInfo = info };
	}

	static ToonBoomAnimation make(GameObject go)
	{
		go.AddComponent<MeshRenderer>();
		var anim = go.AddComponent<ToonBoomAnimation>();
		anim.data = data();
		return anim;
	}

	[Fact]
	public void PlayOnceStateEndsAndTheQueuedOneFollows()
	{
		// Used through its interface, so the tests cover what callers of ITBAnimation see.
		ITBAnimation anim = make(new GameObject("tb"));
		var first = anim.playAmination(0);
		var second = anim.addToQueue(1);

		EngineHost.Step(4);
		Assert.Same(first, anim.currentState);
		// Both the playing clip and the queued one count as states.
		Assert.Equal(2, anim.StateCount);
		EngineHost.Step(3);
		// Clip 0's six frames end within seven steps, and the queued clip takes over.
		Assert.Same(second, anim.currentState);

		EngineHost.Step(12);
		// After 19 steps clip 1's ten frames are done too, and nothing is left to play.
		Assert.Null(anim.currentState);
	}

	[Fact]
	public void LoopingStateWrapsAndSpeedHalvesThePace()
	{
		ITBAnimation anim = make(new GameObject("tb"));
		var loop = anim.playAmination(0, ToonBoomAnimation.Mode.Loop);
		EngineHost.Step(9);
		Assert.Same(loop, anim.currentState);
		// time counts animation frames: 9 steps through a 6-frame loop wrap round to 3.
		Assert.InRange(loop.time, 2.9f, 3.1f);

		var slow = anim.playAmination(1);
		slow.speed = .5f;
		EngineHost.Step(9);
		// At half speed, 9 steps advance 4.5 frames.
		Assert.InRange(slow.time, 4.4f, 4.6f);
	}

	[Fact]
	public void EventFrameRaisesOnAnimEventWithItsIndex()
	{
		ITBAnimation anim = make(new GameObject("tb"));
		var raised = new List<int>();
		anim.onAnimEvent += raised.Add;
		anim.playAmination(1);

		EngineHost.Step(1);
		Assert.Empty(raised);
		EngineHost.Step(2);
		// Frame 2 is reached by the third step, raising entry 1.
		Assert.Equal(new[] { 1 }, raised);
		EngineHost.Step(7);
		// Frame 8 is reached within ten steps, raising entry 0.
		Assert.Equal(new[] { 1, 0 }, raised);
	}

	[Fact]
	public void PooledToonBoomEffectWaitsPlaysAndReturnsToThePool()
	{
		var res = new GameObject("effect");
		// The resource is kept inactive as a template.
		res.SetActive(false);
		var fx = res.AddComponent<MGFEToonBoom>();
		fx.anim = make(res);
		fx.delay = .1f;
		var effect = res.AddComponent<MGFullEffect>();
		effect.tr = res.transform;
		effect.components = new MGFEComponent[] { fx };
		var cash = new GameObject("cash").AddComponent<MGFullEffectCash>();
		cash.effectList = new MGFullEffectCash.EffectList();
		// One instance is made ready for effect 0, so a request made after it has finished should
		// get the same object back.
		cash.effectList[0] = new MGFullEffectCash.EffectInfo { effectRes = effect, initialCashCount = 1 };

		var played = cash.PlayEffect(0, null, Vector3.zero);
		var anim = played.GetComponent<ToonBoomAnimation>();
		EngineHost.Step(3);
		Assert.Null(anim.currentState);
		// Three steps, .05 s, are still within the .1 s delay: nothing plays yet, but the instance
		// stays active.
		Assert.True(played.gameObject.activeSelf);

		// After the 0.1 s delay clip 0 plays at half speed: 6 frames take 12 engine frames.
		EngineHost.Step(6);
		Assert.NotNull(anim.currentState);
		Assert.Equal(.5f, anim.currentState.speed);
		EngineHost.Step(14);
		Assert.Null(anim.currentState);
		// Finishing the clip deactivates the instance, and the next request hands it out again.
		Assert.False(played.gameObject.activeSelf);
		Assert.Same(played, cash.PlayEffect(0, null, Vector3.zero));
	}
}
