/*
 * A pillar activated by conditions. Once they are met, it asks for confirmation when dialogText is
 * set, or activates at once otherwise. Activation plays a sound, fades in the rune glow and colour
 * over about a second, and sends StartEvent to the same object. Unmet conditions play a fail
 * sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RunePillar : MonoBehaviour
{
	public Texture runeTexture;

	public string dialogText = string.Empty;
	public AudioClip failSound;
	public AudioClip succeedSound;

	public Color activatedColor;

	private bool _activated;

	//-NOTE- conditions should be on parent object of <this> if we want to use a custom script for this
	public void OnConditionsMet()
	{
		// Only a Yes answer sets _activated, so declining lets the pillar ask again on the next
		// call.
		if (!_activated)
		{
			if (dialogText != string.Empty)
			{
				GUIMaster.OpenDialog(dialogText, "Yes", "No", OnDialogResponse);
			}
			else
			{
				OnDialogResponse(true);
			}
		}
	}

	public void OnConditionsNotMet()
	{
		PlayFailSound();
	}

	private void Start()
	{
		if (runeTexture)
		{
			renderer.material.SetTexture("_RuneTex", runeTexture);
		}
	}

	public virtual void OnActivatePillar()
	{
		
	}

	private void OnDialogResponse(bool answer)
	{
		if (answer)
		{
			_activated = true;
			PlaySuccessSound();
			StartCoroutine(GlowRune());
			StartCoroutine(ChangeColor());

			// DontRequireReceiver lets the pillar work when no component on this object handles
			// StartEvent.
			SendMessage("StartEvent", SendMessageOptions.DontRequireReceiver);
		}
	}

	private void PlaySuccessSound()
	{
		if (audio && succeedSound)
		{
			audio.PlayOneShot(succeedSound);
		}
	}

	private void PlayFailSound()
	{
		if (audio && failSound)
		{
			audio.PlayOneShot(failSound);
		}
	}

	private IEnumerator GlowRune()
	{
		print("glowing rune");
		int emissionID = Shader.PropertyToID("_EmissionPower");
		float t = 0;
		while (t < 1f)
		{
			// t reaches 1 after about one second, and Lerp clamps the final value to 1.
			t += Time.deltaTime;
			float val = Mathf.Lerp(0f, 1f, t);
			renderer.material.SetFloat(emissionID, val);
			yield return null;
		}

	}

	private IEnumerator ChangeColor()
	{
		int colorID = Shader.PropertyToID("_RuneColor");
		Color initColor = renderer.material.GetColor(colorID);
		float t = 0;
		while (t < 1f)
		{
			t += Time.deltaTime;
			Color newColor = Color.Lerp(initColor, activatedColor, t);
			renderer.material.SetColor(colorID, newColor);
			yield return null;
		}
	}
}
