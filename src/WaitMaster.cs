/*
 * Fast-forwards the game clock over a requested duration while the player's CharacterMotor is
 * disabled. A coroutine raises TimeMaster's timeSpeedMultiplier from 1 toward a peak at the
 * halfway point and back, until the clock reaches the target. It then restores normal speed,
 * re-enables movement and fires the waitEnd callback; waitStart fires when the coroutine begins.
 */
using UnityEngine;
using System.Collections;
using System;

public class WaitMaster : MonoBehaviour {

    public float waitSpeed = 10;
    [Range(0, 1)]
    public float acceleration = 0.6f;
    public static WaitMaster instance;
    private float _waitSpeed;
    public Action waitStart;
    public Action waitEnd;

    public void Wait(TimeObject waitLength)
    {
        CharacterMotor motor = Player.instance.transform.GetComponent<CharacterMotor>();
        motor.enabled = false;	
        StartCoroutine("LongRest", waitLength);
    }

    /// <summary>
    /// The speed applies to this wait only; OnRestEnd restores waitSpeed.
    /// </summary>
    public void Wait(TimeObject waitLength, float speed)
    {
        _waitSpeed = speed;
        CharacterMotor motor = Player.instance.transform.GetComponent<CharacterMotor>();
        motor.enabled = false;
        StartCoroutine("LongRest", waitLength);
    }

    void Awake()
    {
        instance = this;
    }

	void Start ()
    {
        _waitSpeed = waitSpeed;
	}
	

    void OnRestEnd()
    {
        CharacterMotor motor = Framework.playerTransform.GetComponent<CharacterMotor>();
        motor.enabled = true;
        _waitSpeed = waitSpeed;
        if (waitEnd != null)
        {
            waitEnd();
        }
    }

    IEnumerator LongRest(TimeObject length)
    {
        if (waitStart != null)
        {
            waitStart();
        }
        TimeObject startTime = new TimeObject(TimeMaster.instance.time.primaryTime);
        TimeObject targetTime = new TimeObject(startTime.primaryTime + length.primaryTime);
        // The peak rate grows with the wait: waitSpeed 10, a 3600-second wait and 1 real minute
        // per day give 36,000.
        float targetTimeSpeedMultiplier = _waitSpeed * (float) length.primaryTime / TimeMaster.instance.realMinutesPerDay;
        float lengthAcceleration = 0.6f * (60.0f / (float) length.primaryTime);
        float t = 0;
        // A zero or negative length skips the loop and ends the rest at once.
        while (TimeMaster.instance.time.primaryTime < targetTime.primaryTime)
        {
            // t climbs from 0 to 0.5 over the first half and falls back to 0 over the second, then
            // is curved by the two exponents before Lerp maps it onto the range from 1 to the
            // peak.
            if (TimeMaster.instance.time.primaryTime < startTime.primaryTime + length.primaryTime / 2)
            {
                t = (float) ((TimeMaster.instance.time.primaryTime - startTime.primaryTime) / length.primaryTime);
            }
            else
            {
                t = (float) ((targetTime.primaryTime - TimeMaster.instance.time.primaryTime) / length.primaryTime);
            }
            t = Mathf.Pow(Mathf.Pow(t, 1 - lengthAcceleration), acceleration);
            TimeMaster.instance.timeSpeedMultiplier = Mathf.Lerp(1, targetTimeSpeedMultiplier, t);
            yield return null;
        }
        TimeMaster.instance.timeSpeedMultiplier = 1;
        OnRestEnd();
        Time.timeScale = 1;
    }
}
