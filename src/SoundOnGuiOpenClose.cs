/*
 * Plays the open or close clip through this object's AudioSource whenever the GUI object's draw
 * state changes. A missing clip is skipped, and nothing is subscribed if there is no GUIObject.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundOnGUIOpenClose : MonoBehaviour
{
	public AudioClip openSound;
	public AudioClip closeSound;

	void Start()
	{
		GUIObject guiObject = GetComponent<GUIObject>();
		if(guiObject)
		{
			guiObject.drawStateChangeEvent += OnGUIOpenClose;
		}
	}

	void OnGUIOpenClose(bool openState)
	{
		if(openState)
		{
			if(openSound != null)
			{
				audio.PlayOneShot(openSound);
			}
		}
		else
		{
			if(closeSound != null)
			{
				audio.PlayOneShot(closeSound);
			}
		}
	}	
}
