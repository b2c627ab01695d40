// Stand-in for UnityEngine.AnimationClip and WrapMode: a clip's length, frame rate, wrap mode and animation events. It holds no curves.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class AnimationClip : Object
	{
		[SerializeField] float m_Length;
		[SerializeField] List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float frameRate = 60f;
		public WrapMode wrapMode;
		public bool legacy;

		// Seconds. Settable in the stand-in, since it has no curves to take the length from.
		public float length { get { return m_Length; } set { m_Length = Mathf.Max(0f, value); } }

		// The events in time order. Getting gives a copy; setting replaces them all.
		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set { m_Events = (value ?? new AnimationEvent[0]).Where(e => e != null).OrderBy(e => e.time).ToList(); }
		}

		public void AddEvent(AnimationEvent evt)
		{
			if(evt == null) return;
			int i = m_Events.Count;
			while(i > 0 && m_Events[i - 1].time > evt.time) i--;
			m_Events.Insert(i, evt);
		}

		internal List<AnimationEvent> eventList { get { return m_Events; } }
	}
}
