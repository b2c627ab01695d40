// Stand-in for UnityEngine.GUIElement and GUITexture: the texture, colour and pixel inset are stored; nothing is drawn.
namespace UnityEngine
{
	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}
}
