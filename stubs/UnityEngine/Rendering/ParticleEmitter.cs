// Stand-in for UnityEngine.ParticleEmitter, the legacy particle emitter: its settings are stored; Emit counts particles.
using System;

namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit { get; set; } = true;
		public float minSize { get; set; } = 0.1f;
		public float maxSize { get; set; } = 0.1f;
		public float minEnergy { get; set; } = 3f;
		public float maxEnergy { get; set; } = 3f;
		public float minEmission { get; set; } = 50f;
		public float maxEmission { get; set; } = 50f;
		public Vector3 worldVelocity { get; set; }
		public Vector3 localVelocity { get; set; }
		public Vector3 rndVelocity { get; set; }
		public bool useWorldSpace { get; set; } = true;

		[NonSerialized] int _count;
		public int particleCount { get { return _count; } }

		// A random number of particles between minEmission and maxEmission.
		public void Emit() { Emit(Mathf.RoundToInt(Random.Range(minEmission, maxEmission))); }
		public void Emit(int count) { _count += Math.Max(0, count); }
		public void ClearParticles() { _count = 0; }
	}
}
