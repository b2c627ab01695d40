// Stand-in for UnityEngine.RenderSettings: the scene's ambient light, fog and skybox, stored and read back.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight;
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity, fogStartDistance, fogEndDistance;
		public static Material skybox;

		static RenderSettings() { Reset(); }

		// Unity's defaults for a new scene, for the host between scenes or tests.
		internal static void Reset()
		{
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			fogDensity = 0.01f; fogStartDistance = 0f; fogEndDistance = 300f;
			skybox = null;
		}
	}
}
