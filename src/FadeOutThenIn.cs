using UnityEngine;
using System.Collections;

/// <summary>
/// Fades to an intermediate state and back. OnFade runs every frame with t going from 0 to 1,
/// first with toIntermediate true over fadeOutTime, then, after holdTime, with toIntermediate
/// false over fadeInTime. This base fades the renderer's material out to transparent and back in;
/// subclasses fade something else by overriding OnFade and InitializeFade.
/// </summary>
public class FadeOutThenIn : MonoBehaviour {
	public float fadeOutTime = 1f;
	public float holdTime = 0f;
	public float fadeInTime = 1f;
	public bool fadeOnStart = true;

	Color _initialColor;
	bool _colorRecorded;

	protected virtual void Start() {
		if (fadeOnStart) {
			Fade();
		}
	}

	/// <summary>
	/// Starts the fade over from the beginning, dropping one still running.
	/// </summary>
	public void Fade() {
		StopCoroutine("FadeCoroutine");
		StartCoroutine("FadeCoroutine");
	}

	IEnumerator FadeCoroutine() {
		InitializeFade(true);
		float time = 0f;
		while (time < fadeOutTime) {
			OnFade(time / fadeOutTime, true);
			yield return null;
			time += Time.deltaTime;
		}
		// Each half ends exactly on its end state.
		OnFade(1f, true);

		if (holdTime > 0f) {
			yield return new WaitForSeconds(holdTime);
		}

		InitializeFade(false);
		time = 0f;
		while (time < fadeInTime) {
			OnFade(time / fadeInTime, false);
			yield return null;
			time += Time.deltaTime;
		}
		OnFade(1f, false);
	}

	/// <summary>
	/// Runs before each half of the fade; this base records the material color the first time, so
	/// a fade restarted partway still returns to the full color.
	/// </summary>
	protected virtual void InitializeFade(bool toIntermediate) {
		if (!_colorRecorded) {
			_initialColor = renderer.material.color;
			_colorRecorded = true;
		}
	}

	protected virtual void OnFade(float t, bool toIntermediate) {
		Color c = _initialColor;
		if (toIntermediate) {
			c.a = Mathf.Lerp(_initialColor.a, 0f, t);
		}
		else {
			c.a = Mathf.Lerp(0f, _initialColor.a, t);
		}
		renderer.material.color = c;
	}
}
