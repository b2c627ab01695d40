// Stand-in for UnityEngine.QualitySettings: Unity's six default quality levels; choosing a level applies its shadow, vsync and pixel light settings, which scripts may then change. Everything is only stored.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] _names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static readonly float[] _shadowDistances = { 15f, 20f, 20f, 40f, 70f, 150f };
		static readonly int[] _shadowCascades = { 1, 1, 1, 2, 2, 4 };
		static readonly int[] _vSyncCounts = { 0, 0, 0, 1, 1, 1 };
		static readonly int[] _pixelLightCounts = { 0, 0, 1, 2, 3, 4 };
		static int _level;

		public static float shadowDistance;
		public static int shadowCascades;
		public static int vSyncCount;
		public static int pixelLightCount;
		public static int antiAliasing;

		static QualitySettings() { Reset(); }

		// Back to the default level, Fantastic, for the host between scenes or tests.
		internal static void Reset() { antiAliasing = 0; SetQualityLevel(5); }

		public static string[] names { get { return (string[])_names.Clone(); } }

		public static int GetQualityLevel() { return _level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			_level = Mathf.Clamp(index, 0, _names.Length - 1);
			shadowDistance = _shadowDistances[_level];
			shadowCascades = _shadowCascades[_level];
			vSyncCount = _vSyncCounts[_level];
			pixelLightCount = _pixelLightCounts[_level];
		}
	}
}
