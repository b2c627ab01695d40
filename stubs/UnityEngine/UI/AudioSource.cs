// Stand-in for UnityEngine.AudioSource and AudioRolloffMode: silent, but it plays for its clip's length in unscaled time (for ever while looping), and stores its settings.
// One-shot sounds are recorded in oneShots, for the host and the tests, with the volume they would play at.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] bool m_Loop;
		public float pitch = 1f;
		public bool mute;
		public bool playOnAwake = true;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float dopplerLevel = 1f;
		public float panLevel = 1f;

		[NonSerialized] bool _playing;
		[NonSerialized] float _start;
		[NonSerialized] float _clipLength;

		static float Now { get { return Time.unscaledTime; } }

		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

		// Clearing loop while playing lets the current pass through the clip finish.
		public bool loop
		{
			get { return m_Loop; }
			set
			{
				if(value == m_Loop) return;
				if(!value && isPlaying && _clipLength > 0f && Now > _start)
					_start += (float)Math.Floor((Now - _start) / _clipLength) * _clipLength;
				Settle();
				m_Loop = value;
			}
		}

		public bool isPlaying { get { Settle(); return _playing; } }

		// Seconds into the clip.
		public float time
		{
			get
			{
				if(!isPlaying || Now <= _start) return 0f;
				float t = Now - _start;
				return m_Loop && _clipLength > 0f ? t % _clipLength : Mathf.Min(t, _clipLength);
			}
			set { if(isPlaying) _start = Now - Mathf.Max(0f, value); }
		}

		void Settle()
		{
			if(_playing && (_clipLength <= 0f || !m_Loop && Now >= _start + _clipLength)) _playing = false;
		}

		public void Play() { PlayDelayed(0f); }

		// Counts as playing from now, and the clip's length runs from the delay on.
		public void PlayDelayed(float delay)
		{
			if(clip == null) { _playing = false; return; }
			_clipLength = clip.length;
			_start = Now + Mathf.Max(0f, delay);
			_playing = _clipLength > 0f;
		}

		public void Stop() { _playing = false; }
		public void Pause() { _playing = false; }

		public static readonly List<string> oneShots = new List<string>();

		// A one-shot sound overlaps whatever plays; it changes neither clip nor isPlaying.
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if(clip != null) oneShots.Add(name + ": " + clip.name + ", volume " + (volume * volumeScale * AudioListener.volume).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

		void OnEnable() { if(playOnAwake && clip != null) Play(); }
		void OnDisable() { Stop(); }
	}
}
