using UnityEngine;

public class TypeTest : MonoBehaviour {
	
	public Component target;

	// Use this for initialization
	void Start () {
		Test(target);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void Test( Component c){
		
		// This is an exact type comparison, so subclasses of TypeTest count as different.
		if(c.GetType() == typeof(TypeTest)){
			print("same type");
		}else{
			print("different types");
		}
	}
}
