using UnityEngine;

public class MinotroTest : MonoBehaviour {

	public int testVaraible = 5;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
