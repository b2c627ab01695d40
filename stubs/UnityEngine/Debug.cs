// Stand-in for UnityEngine.Debug: each log call writes one line to standard output. Safe from worker threads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		/// <summary>
		/// Any int is kept as the layer, while Unity logs an error and refuses a value outside 0 to
		/// 31.
		/// </summary>
		static readonly object _lock = new object();
		// Every line logged since the last Clear, for the host and the tests.
		public static readonly List<string> lines = new List<string>();
		public static bool writeToConsole = true;

		static void Write(string text)
		{
			lock(_lock)
			{
				lines.Add(text);
				if(writeToConsole) Console.WriteLine(text);
			}
		}

		public static void ClearLines() { lock(_lock) lines.Clear(); }
		public static string[] Lines() { lock(_lock) return lines.ToArray(); }

		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// The context object is ignored here, while Unity uses it to select that object when the
		/// console entry is clicked.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Write("Exception: " + exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		/// <summary>
		/// Draws nothing, unlike Unity, which shows the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}
}
