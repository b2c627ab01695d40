// Stand-in for UnityEngine.UI.Button: onClick, and Press() for the host to click it.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		// Host entry: a click. It invokes onClick when the button is active, enabled and interactable, and tells whether it did.
		public bool Press()
		{
			if(!IsActive() || !IsInteractable()) return false;
			m_OnClick.Invoke();
			return true;
		}
	}
}
