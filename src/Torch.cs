/*
 * Burns a handheld torch down on a WorldTimer that runs only while the torch is active. Light
 * intensity falls with the square of the timer's progress, and the description names the burn
 * stage. When the timer ends, the handheld item's object is destroyed and a message is shown.
 */
using UnityEngine;

[RequireComponent(typeof(HandheldModel))]
public class Torch : MonoBehaviour, IDescription
{
	public float hoursDuration;
	
	public Light torchLight;
	
	public WorldTimer torchTimer;
	
	/// <summary>
	/// Light intensity read in Awake, used as the brightness at zero progress.
	/// </summary>
	private float maxBrightness;
	
	public void OnActivated()
	{
		torchTimer.paused = false;
	}
	
	public void OnDeactivated()
	{
		torchTimer.paused = true;	
	}

	public string description
	{
		get
		{
			// Bands: under 10% Fresh, under 50% somewhat charred, under 90% mostly burned, under
			// 100% almost burned, otherwise burned out.
			if(torchTimer.percentComplete < .1)
			{
				return "Fresh";
			}
			else if(torchTimer.percentComplete < .5)
			{
				return "Somewhat charred";
			}
			else if(torchTimer.percentComplete < .9)
			{
				return "Mostly burned";
			}
			else if(torchTimer.percentComplete < 1)
			{
				return "Almost completely burned";
			}
			else
			{
				return "Burned out";
			}
		}
	}
	
	Transform IDescription.transform
	{
		get
		{
			return transform;
		}
	}
	
	private void Update()
	{
		if(!torchTimer.paused && torchLight != null)
		{
			// Example: at 50% progress the intensity is maxBrightness times (1 - 0.25), or 75%; at
			// 100% it reaches zero.
			torchLight.intensity = maxBrightness * (1-Mathf.Pow(torchTimer.percentComplete,2));
		}
	}

	private void Awake()
	{
		// A timer is created only when none is assigned; it starts paused until activation.
		if(torchTimer == null)
		{
			torchTimer = gameObject.AddComponent<WorldTimer>();
			// Hours times 3600: a duration of 2 hours gives 7200.
			torchTimer.InitTimer(hoursDuration * 60 * 60);
			torchTimer.paused = true;
		}
		torchTimer.onTimerEnd += onTorchTimerEnd;
		
		if(torchLight != null)
		{
			maxBrightness = torchLight.intensity;
		}
	}
	
	private void onTorchTimerEnd()
	{
		HandheldModel handheldModel = GetComponent<HandheldModel>();
		HandheldItem handheldItem = handheldModel.handheldItem;
		
		Destroy(handheldItem.gameObject);
		
		GUIMaster.instance.AddInfoText("Your torch has burned out");
	}
}
