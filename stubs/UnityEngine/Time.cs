// Stand-in for UnityEngine.Time: the engine loop moves it by a fixed step each frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime, fixedTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.3333333f;
		public static int frameCount;
		// Summed in double, so timers land on whole frames.
		static double _time, _unscaledTime;

		internal static void BeginFrame(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime = (float)(_unscaledTime += step);
			realtimeSinceStartup = unscaledTime;
			deltaTime = step * timeScale;
			time = (float)(_time += deltaTime);
			timeSinceLevelLoad += deltaTime;
		}

		internal static void Reset()
		{
			_time = _unscaledTime = 0;
			time = deltaTime = unscaledTime = unscaledDeltaTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			frameCount = 0;
		}
	}
}
