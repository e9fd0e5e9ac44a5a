// Stand-in for the engine (UnityEngine): the legacy particle classes (ParticleEmitter, EllipsoidParticleEmitter, ParticleAnimator, ParticleRenderer, Particle) as holders of their settings.
namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
		public float size;
		public float rotation;
		public float angularVelocity;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public bool useWorldSpace;
		public float minEnergy = 3f, maxEnergy = 3f;
		public Vector3 localVelocity, rndVelocity;
		public float angularVelocity, rndAngularVelocity;
	}

	public sealed class EllipsoidParticleEmitter : ParticleEmitter { }

	public sealed class ParticleAnimator : Component
	{
		public Vector3 force;
	}

	public sealed class ParticleRenderer : Renderer { }
}
