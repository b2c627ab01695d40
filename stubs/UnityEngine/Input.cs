// Stand-in for UnityEngine.Input: buttons, keys, axes, mouse buttons and mouse position, as the host sets them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Values run from 0 in the order written and cover only a few keys. In Unity's KeyCode, Space
	/// is 32, for example, so casts to or from int differ.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete, UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly StringComparer Cmp = StringComparer.OrdinalIgnoreCase;
		static readonly Dictionary<string, int> _framesLeft = new Dictionary<string, int>(Cmp);
		static readonly HashSet<string> _held = new HashSet<string>(Cmp);
		static readonly HashSet<string> _down = new HashSet<string>(Cmp);
		static readonly HashSet<string> _up = new HashSet<string>(Cmp);
		// Pressed again while still down: released and pressed in the same frame.
		static readonly HashSet<string> _fresh = new HashSet<string>(Cmp);
		static readonly Dictionary<string, float> _axes = new Dictionary<string, float>(Cmp);

		public static Vector3 mousePosition;

		static string Key(string name) { return name.Replace(" ", ""); }
		static string Key(KeyCode key) { return key.ToString(); }

		// Host entry: the named button or key is down from the next frame for the given number of frames.
		public static void Hold(string name, int frames) { _framesLeft[Key(name)] = Math.Max(1, frames); _fresh.Add(Key(name)); }
		public static void Press(string name) { Hold(name, 1); }
		public static void SetAxis(string name, float value) { _axes[name] = value; }
		internal static IEnumerable<string> downThisFrame { get { return _down; } }
		internal static IEnumerable<string> upThisFrame { get { return _up; } }

		internal static void BeginFrame()
		{
			_down.Clear(); _up.Clear();
			foreach(var name in _held.ToArray()) if(!_framesLeft.ContainsKey(name) || _fresh.Contains(name)) { _held.Remove(name); _up.Add(name); }
			foreach(var name in _framesLeft.Keys) if(_held.Add(name)) _down.Add(name);
			_fresh.Clear();
		}

		internal static void EndFrame()
		{
			foreach(var name in _framesLeft.Keys.ToArray()) if(--_framesLeft[name] <= 0) _framesLeft.Remove(name);
		}

		internal static void Reset()
		{
			_framesLeft.Clear(); _fresh.Clear(); _held.Clear(); _down.Clear(); _up.Clear(); _axes.Clear();
			mousePosition = Vector3.zero;
		}

		/// <summary>
		/// An axis that was never set gives 0 here, and GetAxisRaw returns the same unsmoothed
		/// value. Unity throws ArgumentException for an axis that is not set up, and it smooths
		/// GetAxis for key input.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return _axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		/// <summary>
		/// An unknown button or key name gives false here, while Unity throws ArgumentException for
		/// it.
		/// </summary>
		public static bool GetButton(string buttonName) { return _held.Contains(Key(buttonName)); }
		public static bool GetButtonDown(string buttonName) { return _down.Contains(Key(buttonName)); }
		public static bool GetButtonUp(string buttonName) { return _up.Contains(Key(buttonName)); }
		public static bool GetKey(string name) { return _held.Contains(Key(name)); }
		public static bool GetKeyDown(string name) { return _down.Contains(Key(name)); }
		public static bool GetKeyUp(string name) { return _up.Contains(Key(name)); }
		public static bool GetKey(KeyCode key) { return _held.Contains(Key(key)); }
		public static bool GetKeyDown(KeyCode key) { return _down.Contains(Key(key)); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(Key(key)); }
		public static bool GetMouseButton(int button) { return _held.Contains("Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return _down.Contains("Mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return _up.Contains("Mouse" + button); }
		public static bool anyKey { get { return _held.Count > 0; } }
		public static bool anyKeyDown { get { return _down.Count > 0; } }
	}
}
