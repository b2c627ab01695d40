// Stand-in for UnityEngine.Animator and RuntimeAnimatorController: parameters stored by name or hash; Play(state) plays the controller's clip of that name and sends its events; no state machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		// The clips that Animator.Play finds by state name. Filled by whoever builds the controller.
		public AnimationClip[] animationClips = new AnimationClip[0];
	}

	public sealed class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;
		public bool applyRootMotion;

		[NonSerialized] readonly Dictionary<int, object> _params = new Dictionary<int, object>();
		[NonSerialized] AnimationClip _clip;
		[NonSerialized] float _time;
		[NonSerialized] bool _fresh, _ended;

		static readonly uint[] CrcTable = Enumerable.Range(0, 256).Select(n =>
		{
			uint c = (uint)n;
			for(int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
			return c;
		}).ToArray();

		// A stable id for a parameter or state name: the CRC-32 of its UTF-8 bytes.
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach(byte b in Encoding.UTF8.GetBytes(name ?? "")) crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return unchecked((int)(crc ^ 0xFFFFFFFFu));
		}

		T Get<T>(int id) { object v; return _params.TryGetValue(id, out v) && v is T t ? t : default(T); }

		public void SetBool(string name, bool value) { _params[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { _params[id] = value; }
		public bool GetBool(string name) { return Get<bool>(StringToHash(name)); }
		public bool GetBool(int id) { return Get<bool>(id); }
		public void SetFloat(string name, float value) { _params[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { _params[id] = value; }
		public float GetFloat(string name) { return Get<float>(StringToHash(name)); }
		public float GetFloat(int id) { return Get<float>(id); }
		public void SetInteger(string name, int value) { _params[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { _params[id] = value; }
		public int GetInteger(string name) { return Get<int>(StringToHash(name)); }
		public int GetInteger(int id) { return Get<int>(id); }
		// A trigger is a bool that stays set until ResetTrigger, since no transition consumes it.
		public void SetTrigger(string name) { _params[StringToHash(name)] = true; }
		public void SetTrigger(int id) { _params[id] = true; }
		public void ResetTrigger(string name) { _params[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { _params[id] = false; }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, float.NegativeInfinity); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, float.NegativeInfinity); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }
		// Goes to the state: its clip, found by name in the controller, plays from normalizedTime (from the start when not given).
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			var clips = runtimeAnimatorController != null ? runtimeAnimatorController.animationClips ?? new AnimationClip[0] : new AnimationClip[0];
			_clip = clips.FirstOrDefault(c => c != null && StringToHash(c.name) == stateNameHash);
			if(_clip == null) { Debug.LogWarning("Animator.GotoState: State could not be found"); return; }
			_time = float.IsInfinity(normalizedTime) ? 0f : normalizedTime * _clip.length;
			_fresh = true;
			_ended = false;
		}

		// Moves the current clip's play head by deltaTime times speed and sends the events passed; a clip that does not loop holds at its end.
		void Update()
		{
			if(_clip == null || _ended) return;
			float from = _time, to = _time + Time.deltaTime * speed;
			if(to < from) return;
			var clip = _clip;
			var passed = ClipPlayhead.Step(clip, clip.wrapMode, from, to, _fresh, out _ended);
			_fresh = false;
			_time = to;
			foreach(var e in passed)
			{
				if(!isActiveAndEnabled || _clip != clip) break;
				ClipPlayhead.Send(gameObject, e);
			}
		}
	}
}
