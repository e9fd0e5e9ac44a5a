// Stand-in for the engine (UnityEngine): Animation and AnimationClip (the default clip is played by flag; added clips are dropped; nothing is animated).
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip() { name = ""; }
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;

		public bool isPlaying { get; private set; }

		// Added clips are not kept: only the default clip is ever played.
		public void AddClip(AnimationClip clip, string newName) { }

		// Plays the default clip; false when there is none.
		public bool Play() { return isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}
