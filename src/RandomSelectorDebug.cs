/*
 * Logs the mean of RandomLibrary.Range over a square grid of coordinates, once at start.
 */
using UnityEngine;

public class RandomSelectorDebug : MonoBehaviour {

	public int samples = 10;

	void Start()
	{
		 
		float sum = 0f;
		int count = 0;
		
		// Runs from -samples to samples - 1 on each axis, so 10 gives 400 values; with 0 the count
		// is zero and the average is NaN.
		for (int z = -samples; z < samples; ++z)
		{
			for (int x = -samples; x < samples; ++x)
			{
				float value = RandomLibrary.Range(x, z, 0f, 2f);
				
				sum += value;
				
				count++;
			}
		}
		
		print("average " + (sum / count));
		
	}
	
	void Update () {
		
				
		
		
	}
}
