// Stand-in for UnityEngine.Application: LoadLevel runs the scene builder that the host registered; Quit and OpenURL are logged and recorded.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, WindowsEditor }

	public static class Application
	{
		static string _dataPath;

		// The data folder: the GAME_DATA_PATH environment variable, else "data" in the working directory.
		public static string dataPath
		{
			get { return _dataPath ?? (_dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "data")); }
			set { _dataPath = value; PlayerPrefs.Reload(); }
		}
		public static string persistentDataPath { get { return dataPath; } }

		public static string loadedLevelName = "";
		public static int loadedLevel = -1;
		public static int targetFrameRate = -1;
		public static bool isPlaying = true;
		public static bool isEditor = false;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		public static void LoadLevel(int index) { Engine.RequestLevel(Engine.SceneName(index)); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quitCalled = true;
			PlayerPrefs.Save();
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL " + url);
			Engine.openedURLs.Add(url);
		}
	}
}
