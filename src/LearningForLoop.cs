/*
 * Prints 0 through 5, then restarts once and prints 1 through 9, because the reset i is
 * incremented before the next pass.
 */
using UnityEngine;

public class LearningForLoop : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		bool restarted = false;
	
		for (int i = 0; i < 10; i++)
		{
			
			
			print(i);
			
			if (i == 5 && restarted == false)
			{
				i = 0;
				restarted = true;
			}
	   }
	
	}
}
