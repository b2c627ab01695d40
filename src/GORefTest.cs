using UnityEngine;

public class GORefTest : MonoBehaviour {
	
	public GameObject testRef;
	
	// Use this for initialization
	void Start () {
		
		// An inactive reference is copied and the copy is parented at this object's origin.
		if(!testRef.activeInHierarchy){
			testRef = Instantiate(testRef) as GameObject;
			testRef.transform.parent = transform;
			testRef.transform.localPosition = Vector3.zero;
			testRef.transform.localRotation = Quaternion.identity;
		}else{
			print("its active");
		}
		
		// After Instantiate, testRef points at the new copy.
		if(testRef){
			print("did it");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
