// Stand-in for UnityEngine.Event and EventType: the IMGUI event that OnGUI is called for. GUI.RunPass sets Event.current for each pass of a frame.
using System;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
		DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12, ValidateCommand = 13, ExecuteCommand = 14, DragExited = 15, ContextClick = 16
	}

	public sealed class Event
	{
		public static Event current { get; set; }

		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;
		public Vector2 delta;
		public int button;
		public int clickCount;
		public char character;
		public bool shift, control, alt;

		public Event() { }
		public Event(Event other)
		{
			type = other.type; keyCode = other.keyCode; mousePosition = other.mousePosition; delta = other.delta; button = other.button;
			clickCount = other.clickCount; character = other.character; shift = other.shift; control = other.control; alt = other.alt;
		}

		public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
		public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }

		// Marks the event as handled: later OnGUI code sees EventType.Used.
		public void Use() { type = EventType.Used; }

		public override string ToString() { return "Event:" + type + (isKey ? " " + keyCode : "") + (isMouse ? " button " + button : ""); }
	}
}
