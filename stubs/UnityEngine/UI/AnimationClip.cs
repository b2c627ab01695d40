// Stand-in for UnityEngine.AnimationClip and WrapMode: a clip's length, frame rate, wrap mode, animation events, and curves
// that move transforms (localPosition and localEulerAngles, by component).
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

		internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();

		// Only Transform curves are kept: "localPosition.x" or "localEulerAngles.y", on the object at relativePath.
		public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
		{
			curves.RemoveAll(c => c.path == relativePath && c.property == propertyName);
			if(curve != null && type == typeof(Transform)) curves.Add((relativePath, propertyName, curve));
		}

		// Sets each curve's value at `time` on the transforms under root.
		internal void Sample(Transform root, float time)
		{
			foreach(var (path, property, curve) in curves)
			{
				var target = path == "" ? root : root.Find(path);
				if(target == null) continue;
				var parts = property.Split('.');
				bool position = parts[0] == "localPosition";
				var v = position ? target.localPosition : target.localEulerAngles;
				v["xyz".IndexOf(parts[1])] = curve.Evaluate(time);
				if(position) target.localPosition = v; else target.localEulerAngles = v;
			}
		}
	}
}
