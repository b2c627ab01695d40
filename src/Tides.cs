/*
 * Moves this object vertically each physics step as a sine of the moon's angle, one cycle per 180
 * degrees around baseSeaLevel with amplitude tidePower. With the defaults, angle 0 gives 55 - 10 =
 * 45, angle 45 gives 55 and angle 90 gives 65.
 */
using UnityEngine;

public class Tides : MonoBehaviour {

    public float baseSeaLevel = 55;
    public float tidePower = 10;

    public void UpdateTides()
    {
        // 0.034906585 = 2pi / 180
        float seaLevel = baseSeaLevel + tidePower * Mathf.Sin((0.034906585f) * EnvironmentControl.instance.moon.angleFromHorizon - (Mathf.PI / 2));
        transform.position =  new Vector3(transform.position.x,seaLevel,transform.position.z);
    }

	void FixedUpdate ()
    {
        UpdateTides();
	}
}
