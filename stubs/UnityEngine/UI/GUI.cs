// Stand-in for UnityEngine.GUI (IMGUI): controls record their text in the Repaint pass and return what the host asked for; the engine runs each frame's OnGUI passes through RunPass.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class GUI
	{
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static bool enabled = true;
		public static bool changed;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static GUISkin _skin, _defaultSkin;
		// Setting null goes back to the default skin.
		public static GUISkin skin { get { return _skin ?? (_skin = _defaultSkin ?? (_defaultSkin = new GUISkin())); } set { _skin = value; } }

		static IList<string> _drawnText = new List<string>().AsReadOnly();
		static List<string> _drawing;
		static readonly List<string> _clickRequests = new List<string>();
		static readonly List<string> _armedClicks = new List<string>();
		static bool _clicksLive;

		// For the host: the text of every Label, Button, Box, Toggle and TextField drawn in the last complete Repaint pass, in drawing order.
		public static IList<string> drawnText { get { return _drawnText; } }

		// For the host: the next GUI.Button (or GUI.Toggle) drawn with this text in the next frame's OnGUI returns true (a toggle flips) once:
		// in the MouseDown pass when there is one, otherwise in the Repaint pass. A click that no control takes in that frame is dropped.
		public static void Click(string buttonText) { _clickRequests.Add(buttonText ?? ""); }

		internal static void Reset() { _clickRequests.Clear(); _armedClicks.Clear(); _drawnText = new List<string>().AsReadOnly(); }

		// One frame of OnGUI: a KeyDown or MouseDown pass for each key or mouse button that went down this frame, then Layout, then Repaint.
		internal static void RunPass(Action onGUI)
		{
			_armedClicks.Clear();
			_armedClicks.AddRange(_clickRequests);
			_clickRequests.Clear();
			var events = Input.downThisFrame.Select(InputEvent).Concat(Input.upThisFrame.Select(UpEvent)).ToList();
			var mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			try
			{
				foreach(var e in events)
				{
					e.mousePosition = mouse;
					_clicksLive = e.type == EventType.MouseDown;
					Pass(e, onGUI);
				}
				_clicksLive = false;
				Pass(new Event { type = EventType.Layout, mousePosition = mouse }, onGUI);
				_clicksLive = true;
				_drawing = new List<string>();
				Pass(new Event { type = EventType.Repaint, mousePosition = mouse }, onGUI);
				_drawnText = _drawing.AsReadOnly();
			}
			finally
			{
				_drawing = null;
				_clicksLive = false;
				_armedClicks.Clear();
				Event.current = null;
			}
		}

		static void Pass(Event e, Action onGUI)
		{
			color = contentColor = backgroundColor = Color.white;
			enabled = true;
			changed = false;
			matrix = Matrix4x4.identity;
			_skin = null;
			Event.current = e;
			onGUI();
		}

		// Input names: "Mouse0".."Mouse2" are mouse buttons; anything else is a key, with its KeyCode when the name is one.
		static Event InputEvent(string name)
		{
			int button;
			if(name.StartsWith("Mouse", StringComparison.OrdinalIgnoreCase) && int.TryParse(name.Substring(5), out button))
				return new Event { type = EventType.MouseDown, button = button, clickCount = 1 };
			var e = new Event { type = EventType.KeyDown, keyCode = ParseKey(name) };
			if(name.Length == 1 && char.IsLetterOrDigit(name[0])) e.character = char.ToLowerInvariant(name[0]);
			else if(e.keyCode == KeyCode.Space) e.character = ' ';
			return e;
		}

		// The release of a key or mouse button: KeyUp or MouseUp.
		static Event UpEvent(string name)
		{
			var e = InputEvent(name);
			e.type = e.type == EventType.MouseDown ? EventType.MouseUp : EventType.KeyUp;
			e.character = '\0';
			return e;
		}

		static KeyCode ParseKey(string name)
		{
			if(name.Length == 1 && char.IsDigit(name[0])) name = "Alpha" + name;
			foreach(KeyCode k in Enum.GetValues(typeof(KeyCode)))
				if(string.Equals(k.ToString(), name, StringComparison.OrdinalIgnoreCase)) return k;
			return KeyCode.None;
		}

		static void Record(string text) { if(_drawing != null && !string.IsNullOrEmpty(text)) _drawing.Add(text); }

		static bool Clicked(string text)
		{
			if(!enabled || !_clicksLive || !_armedClicks.Remove(text ?? "")) return false;
			changed = true;
			return true;
		}

		public static void Label(Rect position, string text) { Record(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record(text); }
		public static void Label(Rect position, GUIContent content) { Record(content?.text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Record(content?.text); }

		public static void Box(Rect position, string text) { Record(text); }
		public static void Box(Rect position, string text, GUIStyle style) { Record(text); }
		public static void Box(Rect position, GUIContent content) { Record(content?.text); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Record(content?.text); }

		public static bool Button(Rect position, string text) { Record(text); return Clicked(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { Record(text); return Clicked(text); }
		public static bool Button(Rect position, GUIContent content) { Record(content?.text); return Clicked(content?.text); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { Record(content?.text); return Clicked(content?.text); }

		public static bool Toggle(Rect position, bool value, string text) { Record(text); return Clicked(text) ? !value : value; }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Toggle(position, value, text); }
		public static bool Toggle(Rect position, bool value, GUIContent content) { return Toggle(position, value, content?.text); }
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { return Toggle(position, value, content?.text); }

		public static string TextField(Rect position, string text) { Record(text); return text; }
		public static string TextField(Rect position, string text, int maxLength) { Record(text); return text; }
		public static string TextField(Rect position, string text, GUIStyle style) { Record(text); return text; }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { Record(text); return text; }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return Mathf.Clamp(value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue));
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) { return HorizontalSlider(position, value, leftValue, rightValue); }

		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
	}
}
