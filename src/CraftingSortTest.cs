using UnityEngine;
using System.Collections.Generic;

public class CraftingSortTest : MonoBehaviour {
	public List<CraftingSortTestObject> ingredients = new List<CraftingSortTestObject>(); 
	public List<CraftingSortTestObject> buckets = new List<CraftingSortTestObject>(); 
	
	// Use this for initialization
	void Start () {
		CraftingSort<string> cs = new CraftingSort<string>();
		
		// Each object's name is the key for both lists, so the leftovers printed later are bucket
		// names.
		AddBuckets(cs);
		AddIngredients(cs);
		
		// This prints the result of the match after all buckets and ingredients are added.
		print(cs.DoesSolutionExist());
		
		print("leftover buckets are : ");
		string[] results = cs.GetEmptyBucketReferences();
		
		foreach(string s in results){
			print(s);
		}
	}
	
	void AddBuckets(CraftingSort<string> sort){
		foreach(CraftingSortTestObject obj in buckets){
			sort.AddBucket(obj.name,obj.values);
		}
	}
	
	void AddIngredients(CraftingSort<string> sort){
		foreach(CraftingSortTestObject obj in ingredients){
			sort.AddIngredient(obj.name,obj.values);
		}
	}
}
