// Stand-in for UnityEngine.GUISkin: the GUIStyles that the IMGUI controls use by default, stored only.
namespace UnityEngine
{
	public sealed class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = Named("box"), button = Named("button"), toggle = Named("toggle"), label = Named("label");
		public GUIStyle textField = Named("textfield"), window = Named("window"), horizontalSlider = Named("horizontalslider"), horizontalSliderThumb = Named("horizontalsliderthumb");

		static GUIStyle Named(string n) { return new GUIStyle { name = n }; }
	}
}
