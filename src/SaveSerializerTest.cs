/*
 * Round-trips a dictionary from string keys to vector lists through the save serializer, then
 * prints each loaded key followed by its vectors.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveSerializerTest : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		Dictionary<string, List<SimpleVector3>> jes = new Dictionary<string, List<SimpleVector3>>();
		
		jes["cat"] = new List<SimpleVector3>{
			new SimpleVector3(1,2,3),
			new SimpleVector3(4,5,6)
		};
		
		jes["dog"] = new List<SimpleVector3>{
			new SimpleVector3(7,8,9),
			new SimpleVector3(10,11,12)
		};
		
		SaveSerializer.Save<Dictionary<string, List<SimpleVector3>>>(jes, "ssDictionary");
		// Loading under the same name used for saving means the printout shows what the serializer
		// read back, not the in-memory dictionary.
		Dictionary<string, List<SimpleVector3>> output = SaveSerializer.Load<Dictionary<string, List<SimpleVector3>>>("ssDictionary");
		
		foreach(KeyValuePair<string, List<SimpleVector3>> kvp in output)
		{
			print(kvp.Key);
			
			foreach(SimpleVector3 vector in kvp.Value)
			{
				print (vector);
			}
		}
	}
}
