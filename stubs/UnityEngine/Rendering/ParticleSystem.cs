// Stand-in for UnityEngine.ParticleSystem (Unity 4 API): play state, emission settings and a particle count kept by a light simulation (particles are born by Emit and the emission rate, and die after startLifetime). Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float emissionRate { get; set; } = 10f;
		public bool enableEmission { get; set; } = true;
		public int maxParticles { get; set; } = 1000;
		public float time { get; set; }

		[NonSerialized] bool _playing, _paused;
		[NonSerialized] float _emitDebt;
		/// <summary>
		/// Each particle is only an age in seconds in this stub; startSpeed, startSize and
		/// startColor never reach a particle and nothing moves.
		/// </summary>
		[NonSerialized] readonly List<float> _ages = new List<float>();

		public bool isPlaying { get { return _playing && !_paused; } }
		public bool isPaused { get { return _paused; } }
		public bool isStopped { get { return !_playing && !_paused && _ages.Count == 0; } }
		public int particleCount { get { return _ages.Count; } }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { foreach(var ps in Targets(withChildren)) if(ps._playing || ps._ages.Count > 0) return true; return false; }

		IEnumerable<ParticleSystem> Targets(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach(var ps in Targets(withChildren))
			{
				if(!ps._playing && !ps._paused) { ps.time = 0f; ps._emitDebt = 0f; }
				ps._playing = true; ps._paused = false;
			}
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach(var ps in Targets(withChildren)) { ps._playing = false; ps._paused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach(var ps in Targets(withChildren)) if(ps._playing || ps._ages.Count > 0) ps._paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach(var ps in Targets(withChildren)) ps._ages.Clear(); }
		public void Emit(int count) { for(int i = 0; i < count && _ages.Count < maxParticles; i++) _ages.Add(0f); }

		void OnEnable() { if(playOnAwake) Play(false); }
		void OnDisable() { _playing = _paused = false; _ages.Clear(); }

		void Update()
		{
			if(_paused) return;
			float dt = Time.deltaTime;
			for(int i = _ages.Count - 1; i >= 0; i--) if((_ages[i] += dt) >= startLifetime) _ages.RemoveAt(i);
			if(!_playing) return;
			time += dt;
			float active = time - startDelay;
			if(active < 0f) return;
			if(!loop && active >= duration) { _playing = false; return; }
			if(enableEmission)
			{
				_emitDebt += emissionRate * Math.Min(dt, active);
				int n = (int)_emitDebt;
				_emitDebt -= n;
				Emit(n);
			}
		}
	}
}
