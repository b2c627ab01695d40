// Stand-in for UnityEngine.Keyframe and UnityEngine.AnimationCurve: keyed float curve evaluated with cubic Hermite segments.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public class AnimationCurve
	{
		List<Keyframe> m_Keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys) { if (keys != null) SetKeys(keys); }
		public AnimationCurve() { }

		// Keys sorted by time; getting returns a copy, setting replaces all keys.
		public Keyframe[] keys { get { return m_Keys.ToArray(); } set { m_Keys.Clear(); if (value != null) SetKeys(value); } }
		public int length { get { return m_Keys.Count; } }
		public Keyframe this[int index] { get { return m_Keys[index]; } }

		void SetKeys(Keyframe[] k)
		{
			m_Keys.AddRange(k);
			// stable sort by time
			Keyframe[] arr = m_Keys.ToArray();
			int[] order = new int[arr.Length];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (p, q) => arr[p].time != arr[q].time ? arr[p].time.CompareTo(arr[q].time) : p.CompareTo(q));
			m_Keys.Clear();
			foreach (int i in order) m_Keys.Add(arr[i]);
		}

		// Inserts in time order and returns the index; -1 if a key already exists at that time.
		public int AddKey(Keyframe key)
		{
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time) i++;
			if (i < m_Keys.Count && m_Keys[i].time == key.time) return -1;
			m_Keys.Insert(i, key);
			return i;
		}
		// The new key gets a smooth tangent: the slope between its neighbours, or 0 at either end.
		public int AddKey(float time, float value)
		{
			int i = AddKey(new Keyframe(time, value));
			if (i > 0 && i < m_Keys.Count - 1)
			{
				Keyframe prev = m_Keys[i - 1], next = m_Keys[i + 1], k = m_Keys[i];
				float s = next.time > prev.time ? (next.value - prev.value) / (next.time - prev.time) : 0f;
				k.inTangent = s; k.outTangent = s; m_Keys[i] = k;
			}
			return i;
		}

		// Before the first key / after the last key the end values are held.
		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0) return 0f;
			if (n == 1 || time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time) i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}
	}
}
