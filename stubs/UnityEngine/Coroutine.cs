// Stand-in for the engine (UnityEngine): coroutines and the yield instructions they wait on.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction
	{
		public abstract bool keepWaiting { get; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		object waitingOn;
		int yieldFrame;
		internal bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal static Coroutine start(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			running.Add(co);
			co.step();
			return co;
		}

		internal static void stopAll(MonoBehaviour owner)
		{
			foreach (Coroutine co in running)
				if (co.owner == (object)owner) co.done = true;
		}

		void step()
		{
			if (done) return;
			if (!owner || !owner.gameObject.activeInHierarchy) { done = true; return; }
			bool more;
			try { more = routine.MoveNext(); }
			catch (System.Exception e) { Debug.LogException(e); more = false; }
			if (!more)
			{
				done = true;
				return;
			}
			waitingOn = routine.Current;
			yieldFrame = Time.frameCount;
		}

		bool ready(bool endOfFrame)
		{
			if (waitingOn is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount == yieldFrame) return false;
			if (waitingOn is CustomYieldInstruction) return !((CustomYieldInstruction)waitingOn).keepWaiting;
			// Any other yielded value, a nested Coroutine included, resumes on the next frame
			// here; Unity waits for a yielded Coroutine to finish first.
			return true;
		}

		// resumes every coroutine whose wait is over (those started during this pass wait for the next one)
		internal static void resume(bool endOfFrame)
		{
			foreach (Coroutine co in running.ToArray())
			{
				if (!co.done && (!co.owner || !co.owner.gameObject.activeInHierarchy)) co.done = true;
				if (!co.done && co.ready(endOfFrame)) co.step();
			}
			running.RemoveAll(c => c.done);
		}
	}
}
