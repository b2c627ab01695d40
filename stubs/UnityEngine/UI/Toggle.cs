// Stand-in for UnityEngine.UI.Toggle: isOn, whose change invokes onValueChanged, and Press() for the host to click it.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		[SerializeField] bool m_IsOn;

		public ToggleEvent onValueChanged = new ToggleEvent();

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if(m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}

		// Host entry: a click. It flips isOn when the toggle is active, enabled and interactable, and tells whether it did.
		public bool Press()
		{
			if(!IsActive() || !IsInteractable()) return false;
			isOn = !isOn;
			return true;
		}
	}
}
