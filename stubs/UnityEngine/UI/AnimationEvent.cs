// Stand-in for UnityEngine.AnimationEvent (a function a playing clip sends at a time, with one parameter), plus the play-head stepping that Animation and Animator share.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Serializable]
	public sealed class AnimationEvent
	{
		public string functionName = "";
		public float time;
		public float floatParameter;
		public int intParameter;
		public string stringParameter = "";
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;

		// The parameter sent: the object reference, else a non-empty string, else a non-zero float, else a non-zero int, else none.
		internal object parameter
		{
			get
			{
				if(objectReferenceParameter != null) return objectReferenceParameter;
				if(!string.IsNullOrEmpty(stringParameter)) return stringParameter;
				if(floatParameter != 0f) return floatParameter;
				if(intParameter != 0) return intParameter;
				return null;
			}
		}
	}

	internal static class ClipPlayhead
	{
		// Moves a play head on a clip from `from` to `to` seconds (to >= from). Gives the events passed, in order: those with
		// from < time <= to, and time == from as well when `fromIncluded`. A looping clip repeats its events every length;
		// any other stops at its length, and `ended` tells that it got there.
		internal static List<AnimationEvent> Step(AnimationClip clip, WrapMode wrap, float from, float to, bool fromIncluded, out bool ended)
		{
			var passed = new List<AnimationEvent>();
			float len = clip.length;
			bool loops = wrap == WrapMode.Loop || wrap == WrapMode.PingPong;
			ended = !loops && to >= len;
			if(!loops) to = Mathf.Min(to, len);
			var events = clip.eventList;
			if(events.Count == 0 || to < from) return passed;
			if(!loops || len <= 0f)
			{
				foreach(var e in events) if(In(e.time, from, to, fromIncluded)) passed.Add(e);
				return passed;
			}
			long first = (long)Math.Floor(from / len), last = (long)Math.Floor(to / len);
			for(long k = first; k <= last && k - first < 10000; k++)
				foreach(var e in events) if(In(e.time + k * len, from, to, fromIncluded)) passed.Add(e);
			return passed;
		}

		static bool In(float t, float from, float to, bool fromIncluded) { return (t > from || fromIncluded && t == from) && t <= to; }

		// Sends the event's function, with its parameter, to the components of the GameObject.
		internal static void Send(GameObject go, AnimationEvent e)
		{
			if(string.IsNullOrEmpty(e.functionName)) return;
			object p = e.parameter;
			if(p == null) go.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			else go.SendMessage(e.functionName, p, SendMessageOptions.DontRequireReceiver);
		}
	}
}
