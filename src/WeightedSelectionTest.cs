/*
 * Adds three items weighted 1, 2 and 3, draws a number between zero and the total weight of 6, and
 * prints the item the selector returns for it.
 */
using UnityEngine;

public class WeightedSelectionTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		WeightedSelector<string> selection = new WeightedSelector<string>();
		selection.Add("test1",1);
		selection.Add("test2",2);
		selection.Add("test3",3);
		
		float totalWeight = selection.GetTotalWeight();
		
		float pick = UnityEngine.Random.Range(0,totalWeight);
		
		string selected =  selection.Select(pick);
		
		print ("Random number was "+pick+"/"+totalWeight+" Selection is: "+selected);
	}
}
