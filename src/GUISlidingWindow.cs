using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A GUIWindow that slides in from slideOffset when it opens. The window's transform moves, so the
/// GUIObjects under it slide with it. Closing hides it at once and puts it back at the offset.
/// The slide runs in real time, because an open pause window sets timeScale to 0.
/// </summary>
public class GUISlidingWindow : GUIWindow
{
	/// <summary>
	/// Where the window rests while closed, relative to its open position, in screen fractions
	/// (transform units of the GUI): -1 on x is one screen width to the left.
	/// </summary>
	public Vector2 slideOffset = new Vector2(-1f, 0f);
	public float slideTime = 0.25f;

	/// <summary>
	/// True once an opening slide has finished, false when the window closes.
	/// </summary>
	public event Action<bool> WindowSlidOpenEvent;

	Vector3 _openPosition;

	protected override void Start()
	{
		// The open position is taken before base.Start, which opens a window drawn at start.
		_openPosition = transform.position;
		transform.position = closedPosition;
		base.Start();
	}

	protected override void OnOpen()
	{
		base.OnOpen();
		StopCoroutine("SlideOpenCoroutine");
		StartCoroutine("SlideOpenCoroutine");
	}

	protected override void OnClose()
	{
		base.OnClose();
		StopCoroutine("SlideOpenCoroutine");
		transform.position = closedPosition;

		if(WindowSlidOpenEvent != null)
		{
			WindowSlidOpenEvent(false);
		}
	}

	IEnumerator SlideOpenCoroutine()
	{
		Vector3 from = transform.position;
		float startTime = Time.realtimeSinceStartup;
		float t = 0f;
		while(t < 1f)
		{
			t = slideTime > 0f ? (Time.realtimeSinceStartup - startTime) / slideTime : 1f;
			transform.position = Vector3.Lerp(from, _openPosition, Mathf.SmoothStep(0f, 1f, t));
			yield return null;
		}

		if(WindowSlidOpenEvent != null)
		{
			WindowSlidOpenEvent(true);
		}
	}

	Vector3 closedPosition
	{
		get { return _openPosition + new Vector3(slideOffset.x, slideOffset.y, 0f); }
	}
}
