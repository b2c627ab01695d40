using UnityEngine;
using System.Collections;

/** Base for effects that blend in while the mouse is over this object's GUIObject and back out
 * when it leaves. Each change of hover calls OnStartLerp, then MouseOn or MouseOff every frame
 * with t going from 0 to 1 over lerpTime, in real time so it also works while the game is paused. */
public abstract class GUIMouseoverLerp : MonoBehaviour
{
	public float lerpTime = 0.2f;

	GUIObject _gui;
	bool _mouseOver;

	protected virtual void Start()
	{
		_gui = GetComponent<GUIObject>();
	}

	void Update()
	{
		// A hidden GUIObject counts as not moused over.
		bool over = false;
		if (_gui && _gui.appearance.draw)
		{
			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			over = _gui.screenRect.Contains(mouse);
		}

		if (over != _mouseOver)
		{
			_mouseOver = over;
			StopCoroutine("LerpCoroutine");
			StartCoroutine("LerpCoroutine", over);
		}
	}

	IEnumerator LerpCoroutine(bool mouseOn)
	{
		OnStartLerp();
		float startTime = Time.realtimeSinceStartup;
		float t = 0f;
		while (t < 1f)
		{
			t = lerpTime > 0f ? Mathf.Clamp01((Time.realtimeSinceStartup - startTime) / lerpTime) : 1f;
			if (mouseOn)
			{
				MouseOn(t);
			}
			else
			{
				MouseOff(t);
			}
			yield return null;
		}
	}

	protected abstract void MouseOn(float t);

	protected abstract void MouseOff(float t);

	protected virtual void OnStartLerp()
	{
	}
}
