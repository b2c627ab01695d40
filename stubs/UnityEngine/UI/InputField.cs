// Stand-in for UnityEngine.UI.InputField in its Unity 4.6 beta shape: `text` is the Text component that shows the string and `value` is the string, kept mirrored.
namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[SerializeField] string m_Value = "";

		public Text text;

		// Reads the Text component's string when there is one; setting writes both.
		public string value
		{
			get { return text != null ? text.text : m_Value; }
			set
			{
				m_Value = value ?? "";
				if(text != null) text.text = m_Value;
			}
		}
	}
}
