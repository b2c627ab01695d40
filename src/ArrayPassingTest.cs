using UnityEngine;

/// <summary>
/// Test script for checking in an array is a reference or a reference to a reference;
/// </summary>
public class ArrayPassingTest : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// The array reference is passed by value, but both names point at one array, so the writes
		// in ArrayTest show through arr in Start.
		int[] arr = new int[]{1,2,3};
		
		ArrayTest(arr);
	}
	
	//just sets the data without return should be applied to and
	//back in start method
	void ArrayTest(int[] data){
		
		int[] arr = new int[]{3,4,5};
		
		// The loop runs to data.Length and reads arr[i], so data may hold at most three elements.
		for(int i=0;i<data.Length;i++){
			data[i] = arr[i];
		}
		
		foreach(int element in data){
			print(element);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
