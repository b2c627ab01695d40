/*
 * GUIObject draws itself through GUIMaster: it registers DrawGUI at its depth in Start, or in
 * OnEnable when GUIMaster.instance already exists, and unregisters in OnDisable, with _registered
 * keeping it to one registration at a time. Each DrawGUI call returns early when hidden, draws the
 * texture and then the text into screenRect, and then reads the current Event to notify
 * OnMouseEnterGUIObserver on entry and to call the left-mouse hooks that subclasses override. The
 * Appearance owner link is set in Awake, so setting draw before then raises no
 * drawStateChangeEvent.
 */
using UnityEngine;
using System;

/// <summary>
/// A piece of the old GUI: a texture and a text drawn in a pixel rectangle through GUIMaster's
/// registered GUI functions. appearance.draw says whether it is shown.
/// </summary>
public class GUIObject : MonoBehaviour
{
	[Serializable]
	public class Position
	{
		/// <summary>
		/// In pixels from the top left; offset by the transform's viewport position unless
		/// ignoreTransformPosition is set.
		/// </summary>
		public Rect pixelInset = new Rect(0, 0, 100, 30);
		public bool ignoreTransformPosition;
	}

	[Serializable]
	public class Appearance
	{
		[SerializeField]
		bool _draw = true;
		public Texture texture;
		public Color textureColor = Color.white;

		[NonSerialized]
		internal GUIObject owner;

		public bool draw
		{
			get { return _draw; }
			set
			{
				_draw = value;
				if(owner != null && owner.drawStateChangeEvent != null)
				{
					owner.drawStateChangeEvent(value);
				}
			}
		}
	}

	[Serializable]
	public class TextSettings
	{
		public string text = "";
		public GUIStyle textStyle = new GUIStyle();
	}

	public Position position = new Position();
	public Appearance appearance = new Appearance();
	public TextSettings text = new TextSettings();

	/// <summary>
	/// Registration and unregistration both pass the current depth, so it should only change while
	/// the object is unregistered.
	/// </summary>
	public int depth = 100;
	/// <summary>
	/// Multiplies only the text's alpha; the texture uses textureColor as is.
	/// </summary>
	public float textAlpha = 1f;

	public event Action<bool> drawStateChangeEvent;
	public Observer OnMouseEnterGUIObserver = new Observer();

	bool _mouseOver;
	bool _registered;

	public Vector2 pos
	{
		get { return new Vector2(position.pixelInset.x, position.pixelInset.y); }
		set
		{
			position.pixelInset.x = value.x;
			position.pixelInset.y = value.y;
		}
	}

	/// <summary>
	/// Example: a transform at (0.5, 0.25) on a 1920 by 1080 screen adds 960 to x and 0.75 × 1080 =
	/// 810 to y, since GUI y grows downward.
	/// </summary>
	public Rect screenRect
	{
		get
		{
			Rect r = position.pixelInset;
			if(!position.ignoreTransformPosition)
			{
				r.x += transform.position.x * Screen.width;
				r.y += (1f - transform.position.y) * Screen.height;
			}
			return r;
		}
	}

	public void Show()
	{
		SetDrawn(true);
	}

	public void Hide()
	{
		SetDrawn(false);
	}

	// Shows or hides this object with the GUIObjects under it.
	protected void SetDrawn(bool drawn)
	{
		// Passing true includes inactive children, and this object itself is among the results.
		foreach(GUIObject obj in GetComponentsInChildren<GUIObject>(true))
		{
			obj.appearance.draw = drawn;
		}
	}

	void Awake()
	{
		appearance.owner = this;
		OnAwake();
	}

	protected virtual void OnAwake()
	{
	}

	/// <summary>
	/// A subclass overriding Start must call this base version, or it never registers.
	/// </summary>
	protected virtual void Start()
	{
		Register();
		OnStart();
	}

	protected virtual void OnStart()
	{
	}

	void OnEnable()
	{
		// On first enable OnEnable runs before Start, so when GUIMaster exists registration
		// happens here and Start's Register then does nothing.
		if(GUIMaster.instance)
		{
			Register();
		}
	}

	void OnDisable()
	{
		if(_registered)
		{
			_registered = false;
			GUIMaster.UnregisterGUIFunction(DrawGUI, depth);
		}
	}

	void Register()
	{
		if(!_registered && GUIMaster.instance)
		{
			_registered = true;
			GUIMaster.RegisterGUIFunction(DrawGUI, depth);
		}
	}

	void DrawGUI()
	{
		if(!appearance.draw)
		{
			return;
		}
		Rect rect = screenRect;
		if(appearance.texture)
		{
			Color old = GUI.color;
			GUI.color = appearance.textureColor;
			GUI.DrawTexture(rect, appearance.texture);
			GUI.color = old;
		}
		// An empty text draws no label, though mouse handling below still runs.
		if(text.text != string.Empty)
		{
			Color old = GUI.color;
			GUI.color = new Color(old.r, old.g, old.b, old.a * textAlpha);
			GUI.Label(rect, text.text, text.textStyle);
			GUI.color = old;
		}

		// Event.current is null outside GUI event processing, which ends the call before any mouse
		// handling.
		Event e = Event.current;
		if(e == null)
		{
			return;
		}
		bool over = rect.Contains(e.mousePosition);
		if(over && !_mouseOver)
		{
			OnMouseEnterGUIObserver.Notify();
		}
		_mouseOver = over;
		// Button 0 is the left button; the hooks fire only while the pointer is over the
		// rectangle.
		if(over && e.button == 0)
		{
			if(e.type == EventType.MouseDown)
			{
				OnLeftMouseDown();
			}
			else if(e.type == EventType.MouseUp)
			{
				OnLeftMouseUp();
			}
		}
	}

	protected virtual void OnLeftMouseDown()
	{
	}

	protected virtual void OnLeftMouseUp()
	{
	}
}
