using UnityEngine;

public class FoliageWindMaster : MonoBehaviour {

	public float windSpeed = 1;
	
	public float stretch = 5;

	// Update is called once per frame
	void Update () {
		// The y component grows with windSpeed over time, and z rises with speed divided by
		// stretch; windSpeed 1, stretch 5 gives 1.0.
		FoliageWind.windVector = new Vector4(1, FoliageWind.windVector.y + (windSpeed * Time.deltaTime), .8f + (windSpeed / stretch));
	}
}
