// Stand-in for the engine (UnityEngine): Animation and AnimationClip (clips are kept by name and played by flag; nothing is animated).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip() { name = ""; }
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		[SerializeField] List<string> names = new List<string>();
		[SerializeField] List<AnimationClip> clips = new List<AnimationClip>();

		public bool isPlaying { get; private set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = names.IndexOf(newName);
			if (i >= 0) clips[i] = clip;
			else { names.Add(newName); clips.Add(clip); }
		}

		// Plays the default clip; false when there is none.
		public bool Play() { return isPlaying = clip != null; }
		public bool Play(string animation) { return isPlaying = names.Contains(animation); }
		public void Stop() { isPlaying = false; }
	}
}
