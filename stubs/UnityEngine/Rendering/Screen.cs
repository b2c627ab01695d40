// Stand-in for UnityEngine.Screen: a 1280 x 720 screen unless the host sets another size; cursor flags are stored.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static bool lockCursor { get; set; }
		public static bool showCursor { get; set; }

		static Screen() { Reset(); }

		internal static void Reset() { width = 1280; height = 720; lockCursor = false; showCursor = true; }
	}
}
