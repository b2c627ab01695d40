/*
 * At start, inserts null at the end and at the front, then removes the front one, leaving one
 * extra null at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ListInsertionTest : MonoBehaviour{
	public List<BTree.Behavior> testList = new List<BTree.Behavior>();
	
	void Start(){
		testList.Insert(testList.Count,null);
		testList.Insert(0,null);
		testList.RemoveAt(0);
	}
	
	void Update(){
		
	}
}
