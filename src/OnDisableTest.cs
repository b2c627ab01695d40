/*
 * Logs each lifecycle callback as Unity calls it: Awake, OnEnable and Start, then OnDisable and
 * OnDestroy on teardown.
 */
using UnityEngine;

public class OnDisableTest : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		print("awake");
	
	}
	
	void OnDisable()
	{
		print("Disabled");
	}
	
	void OnDestroy()
	{
		print("destoryed");
	}
	
	void Start () {
	
		print("Start");
	
	}
	
	void OnEnable()
	{	
		print("Enabled");
	}
}
