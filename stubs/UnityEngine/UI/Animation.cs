// Stand-in for UnityEngine.Animation (legacy) and AnimationState: clips' play heads move with scaled time, move the transforms that the clips' curves name, and send the clips' animation events as they pass them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Serializable]
	public sealed class AnimationState
	{
		public string name = "";
		public AnimationClip clip;
		public float speed = 1f;
		public float weight = 1f;
		public WrapMode wrapMode;
		[NonSerialized] public float time;
		[NonSerialized] internal bool playing, fresh;

		public bool enabled { get { return playing; } set { if(value && !playing) fresh = true; playing = value; } }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		[SerializeField] List<AnimationState> m_States = new List<AnimationState>();

		public AnimationState this[string name] { get { return m_States.FirstOrDefault(s => s.name == name); } }
		public bool isPlaying { get { return m_States.Any(s => s.playing); } }
		public bool IsPlaying(string name) { var s = this[name]; return s != null && s.playing; }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			if(clip == null) return;
			var s = this[newName];
			if(s == null) m_States.Add(s = new AnimationState { name = newName });
			s.clip = clip;
			s.wrapMode = clip.wrapMode;
		}

		// Plays the default clip (added under its name when missing).
		public bool Play()
		{
			if(clip == null) return false;
			if(this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name);
		}
		// Stops the other states; a state that already plays goes on from where it is.
		public bool Play(string animation)
		{
			var state = this[animation];
			if(state == null) { Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
			foreach(var s in m_States) if(s != state) { s.playing = false; s.time = 0f; }
			if(!state.playing) { state.time = 0f; state.enabled = true; }
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop() { foreach(var s in m_States) { s.playing = false; s.time = 0f; } }
		public void Stop(string name) { var s = this[name]; if(s != null) { s.playing = false; s.time = 0f; } }

		void OnEnable() { if(playAutomatically && clip != null) Play(); }

		// Moves each playing state by deltaTime times its speed, sending the events passed; a looping clip samples within its length, and
		// a clip that does not loop or clamp stops at its end.
		void Update()
		{
			foreach(var s in m_States.ToArray())
			{
				if(!s.playing || s.clip == null) continue;
				var wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				float from = s.time, to = s.time + Time.deltaTime * s.speed;
				bool ended = false;
				var passed = to >= from ? ClipPlayhead.Step(s.clip, wrap, from, to, s.fresh, out ended) : new List<AnimationEvent>();
				s.fresh = false;
				s.time = to;
				s.clip.Sample(transform, wrap == WrapMode.Loop ? Mathf.Repeat(to, s.clip.length) : wrap == WrapMode.PingPong ? Mathf.PingPong(to, s.clip.length) : Mathf.Min(to, s.clip.length));
				foreach(var e in passed)
				{
					if(!isActiveAndEnabled || !s.playing) break;
					ClipPlayhead.Send(gameObject, e);
				}
				if(ended && wrap != WrapMode.ClampForever && s.playing) { s.playing = false; s.time = 0f; }
			}
		}
	}
}
