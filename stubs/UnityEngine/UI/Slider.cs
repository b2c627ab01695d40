// Stand-in for UnityEngine.UI.Slider: a value kept within minValue..maxValue (whole when wholeNumbers), whose change invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] float m_Value;

		public SliderEvent onValueChanged = new SliderEvent();

		// Changing a limit or wholeNumbers brings the value back within them, which may invoke onValueChanged.
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value); } }
		public float value { get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; } set { Set(value); } }

		void Set(float input)
		{
			float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
			if(m_WholeNumbers) v = Mathf.Round(v);
			if(m_Value == v) return;
			m_Value = v;
			onValueChanged.Invoke(v);
		}
	}
}
