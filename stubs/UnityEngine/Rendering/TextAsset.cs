// Stand-in for UnityEngine.TextAsset: a text file asset; the host makes one from its text.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string m_Text;

		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text ?? ""; }

		public string text { get { return m_Text; } }
		public byte[] bytes { get { return Encoding.UTF8.GetBytes(m_Text); } }
		public override string ToString() { return m_Text; }
	}
}
