/*
 * Draws the configured number of samples from a normal-distribution generator built with (0,0) and
 * prints the smallest and largest seen.
 */
using UnityEngine;

public class NormalDistTest : MonoBehaviour {

	public int iterations = 1000;
	
	void Start () {
		RandomLibraryIterator random = new RandomLibraryIterator(0,0);
		
		// Starting at opposite infinities lets the first sample set both bounds; with zero
		// iterations both print as infinities.
		float max = float.NegativeInfinity;
		float min = float.PositiveInfinity;
		
		for(int i=0;i<iterations;i++){
			float sample = random.NextNormalDistribution();
			if(sample > max){
				max = sample;
			}
			
			if(sample < min){
				min = sample;
			}
		}
		
		print("min: "+min+" max: "+max);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
