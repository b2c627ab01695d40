/*
 * A rest point whose fire burns out. The first interaction starts a WorldTimer, UpdateVisuals
 * shrinks the light and particles as that timer runs, and the object destroys itself when the
 * timer ends. Save and rest behaviour comes from SaveAndRest.
 */
using UnityEngine;
using System;

public class Campfire : SaveAndRest
{

	public bool isTimeLimited;
	public Light fireLight;
	public ParticleEmitter fire;

	//time start/end
	[NonSerialized]
	public TimeObject startTime;
    public WorldTimer campfireTimer;
    public int hoursDuration = 5;

    public float emissionMax = 200.0f;
    public float energyMax = 1.5f;

	private float _lightStrength;

	public void makeTimeLimited(bool limited)
	{
		if (limited)
		{
			if (campfireTimer == null)
			{
				// The timer is created only once, so the end handler is subscribed only once even
				// if this method is called repeatedly.
				campfireTimer = gameObject.AddComponent<WorldTimer>();
				campfireTimer.onTimerEnd += onCampfireTimerEnd;
				// The duration is hoursDuration*3600, so 5 hours gives 18000.
				campfireTimer.InitTimer(hoursDuration*3600);
			}
			campfireTimer.paused = false;
		}
        else
        {
            campfireTimer.paused = true;
        }
		isTimeLimited = limited;

	}

	public void UpdateVisuals()
	{
		if (isTimeLimited)
		{
			// This is the fraction remaining: at 75% complete, range, energy and emission all drop
			// to a quarter of their full values.
			float remainder = 1 - campfireTimer.percentComplete;
			fireLight.range = remainder*_lightStrength;
			fire.maxEnergy = remainder*energyMax;
			fire.maxEmission = (int)(remainder*emissionMax);
		}
		else
		{
			fireLight.range = _lightStrength;
			fire.maxEnergy = energyMax;
			fire.maxEmission = (int)emissionMax;
		}
	}

	private void Start()
	{
		if (isTimeLimited)
		{
			makeTimeLimited(true);
		}
		// The full light range is captured from the inspector value, and UpdateVisuals scales from
		// it.
		_lightStrength = fireLight.range;
	}
	
	public override void onInteractHelper()
	{
		base.onInteractHelper();
	
		if (!isTimeLimited)
		{
			//set start time, make time limited
			startTime = TimeMaster.GetTime();
			makeTimeLimited(true);
		}
	}
	
	private void onCampfireTimerEnd()
	{
		//remove gameobject
		Destroy(gameObject);
	}
}
