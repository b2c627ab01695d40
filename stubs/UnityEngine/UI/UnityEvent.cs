// Stand-in for UnityEngine.Events: UnityAction, UnityEventBase, UnityEvent and UnityEvent<T0>. Listeners added in code are runtime state: Instantiate does not copy them.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		public abstract void RemoveAllListeners();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction> _calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { if(call != null) _calls.Add(call); }
		public void RemoveListener(UnityAction call) { _calls.RemoveAll(c => c == call); }
		public override void RemoveAllListeners() { _calls.Clear(); }
		// Listeners run in the order added; one added or removed during Invoke takes effect from the next Invoke.
		public void Invoke() { foreach(var c in _calls.ToArray()) c(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { if(call != null) _calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { _calls.RemoveAll(c => c == call); }
		public override void RemoveAllListeners() { _calls.Clear(); }
		public void Invoke(T0 arg0) { foreach(var c in _calls.ToArray()) c(arg0); }
	}
}
