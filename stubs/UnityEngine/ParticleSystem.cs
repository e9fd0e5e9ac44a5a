// Stand-in for the engine (UnityEngine): ParticleSystem (playing state and duration only; no particles are simulated).
using System.Linq;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true;
		bool playing;
		float startTime;

		ParticleSystem[] systems(bool withChildren) { return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		public bool isPlaying { get { return playing && (loop || Time.time - startTime < duration); } }

		public void Play(bool withChildren)
		{
			foreach (var s in systems(withChildren)) { s.playing = true; s.startTime = Time.time; }
		}
		public void Stop(bool withChildren)
		{
			foreach (var s in systems(withChildren)) s.playing = false;
		}
		public void Clear(bool withChildren) { }
		public bool IsAlive(bool withChildren) { return systems(withChildren).Any(s => s.isPlaying); }
	}
}
