using UnityEngine;

public class PointAlongWind : MonoBehaviour {

	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Yaw follows the wind each frame; this needs a WindMaster instance to exist.
		transform.eulerAngles = new Vector3(0, WindMaster.windDirectionDegrees, 0);
	}
}
