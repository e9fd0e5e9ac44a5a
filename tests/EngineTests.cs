using UnityEngine;
using Xunit;

public class EngineTests
{
	public EngineTests() { EngineHost.Reset(); }

	// ActionManager steps MoveTo on the fixed 0.02 s step, whatever the frame length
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

	// The four easings shape the progress; firing a running action again restarts it from where it is
	[Fact]
	public void EasingsShapeTheProgressAndFireAgainRestarts()
	{
		var types = new[] { AbstractAction.MoveType.Linear, AbstractAction.MoveType.Soft, AbstractAction.MoveType.EaseIn, AbstractAction.MoveType.EaseOut };
		var movers = new Transform[4];
		var moves = new MoveTo[4];
		for (int i = 0; i < 4; i++)
		{
			movers[i] = new GameObject("mover").transform;
			moves[i] = new MoveTo(0.8f, movers[i], new Vector3(1, 0, 0)) { moveType = types[i] };
			moves[i].fire();
		}
		// 0.2 s of 0.8 s: progress 0.25
		EngineHost.Step(12);
		float[] expected = { .25f, .15625f, .0625f, .4375f };
		for (int i = 0; i < 4; i++)
			Assert.Equal(expected[i], movers[i].localPosition.x, 3);

		moves[0].fire();
		Assert.Equal(0f, moves[0].time);
		EngineHost.Step(12);
		Assert.Equal(.25f + .75f * .25f, movers[0].localPosition.x, 3);
	}

	// MoveTo stops once its target is destroyed
	[Fact]
	public void MoveToStopsWhenItsTargetIsDestroyed()
	{
		var go = new GameObject("mover");
		int finished = 0;
		var move = new MoveTo(1f, go.transform, new Vector3(10, 0, 0));
		move.onFinish += (s, e) => finished++;
		move.fire();
		EngineHost.Step(3);
		Object.Destroy(go);
		EngineHost.Step(2);
		Assert.True(move.IsFinished);
		Assert.Equal(0, finished);
	}
}
