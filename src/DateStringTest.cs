using UnityEngine;

public class DateStringTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// hh is the 12-hour clock, so tt appends the AM or PM designator.
		print(string.Format("text-{0:yyyy-MM-dd_hh-mm-ss-tt}",System.DateTime.Now));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
