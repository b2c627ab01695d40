// Stand-in for UnityEngine.LensFlare: brightness and colour, stored and read back.
namespace UnityEngine
{
	public class LensFlare : Behaviour
	{
		public float brightness { get; set; } = 1f;
		public Color color { get; set; } = Color.white;
	}
}
