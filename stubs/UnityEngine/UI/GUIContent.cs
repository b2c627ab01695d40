// Stand-in for UnityEngine.GUIContent: the text, image and tooltip of an IMGUI control.
using System;

namespace UnityEngine
{
	[Serializable]
	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";

		/// <summary>
		/// Each read of none builds a new empty GUIContent here, whereas in Unity none is one
		/// shared static instance.
		/// </summary>
		public static GUIContent none { get { return new GUIContent(""); } }

		public GUIContent() { }
		public GUIContent(string text) { this.text = text ?? ""; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text ?? ""; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text ?? ""; this.tooltip = tooltip ?? ""; }
		public GUIContent(string text, Texture image, string tooltip) { this.text = text ?? ""; this.image = image; this.tooltip = tooltip ?? ""; }
		public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
	}
}
