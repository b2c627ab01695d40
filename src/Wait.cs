/*
 * Forwards wait requests given as double, float, int or TimeObject to TimeMaster as a double. When
 * the Wait button is pressed, it asks for the primaryTime of a TimeObject built with the arguments
 * 0, 0, 1, 0, 0.
 */
using UnityEngine;

public class Wait : MonoBehaviour
{	
	public bool instant = true;
	
	public void waitForTime(double time)
	{
		TimeMaster.instance.waitForTime(time);
	}
	
	public void waitForTime(float time)
	{
		TimeMaster.instance.waitForTime((double)time);
	}
	
	public void waitForTime(int time)
	{
		TimeMaster.instance.waitForTime((double)time);
	}
	
	public void waitForTime(TimeObject time)
	{
		TimeMaster.instance.waitForTime(time.primaryTime);
	}
	
	void Update()
	{
		if(Input.GetButtonDown("Wait"))
		{
			waitForTime(new TimeObject(0, 0, 1, 0, 0).primaryTime);
		}
	}
}
