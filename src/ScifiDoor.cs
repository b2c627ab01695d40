/*
 * Raises a door by raiseHeight when a Player-tagged collider enters the trigger and lowers it on
 * exit, each time lerping from wherever the door currently is.
 */
using UnityEngine;
using System.Collections;

public class ScifiDoor : MonoBehaviour {
	public Transform doorTransform;
	private Vector3 _closedPosition;
	public float raiseHeight = 3;
	public float speed = 3;
	
	void Start(){
		// Kept as a virtual position, so it follows the world's shifts on save and load.
		_closedPosition = transform.GetVirtualPosition();
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			// Stopping the running move first keeps opening and closing coroutines from fighting;
			// StopCoroutine by name only stops coroutines started by name, as these are.
			StopCoroutine("MoveDoor");
			Vector3 open = (_closedPosition+VirtualPosition.position+new Vector3(0,raiseHeight,0));
			StartCoroutine("MoveDoor",open);
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.tag == "Player"){
			StopCoroutine("MoveDoor");
			StartCoroutine("MoveDoor",_closedPosition+VirtualPosition.position);
		}
	}
	
	IEnumerator MoveDoor(Vector3 endPos){
		float t=0;
		Vector3 startPos = doorTransform.position;
		
		while(t<1){
			// t grows by speed per second, so each move takes 1/speed seconds whatever the
			// distance, e.g. a third of a second at speed 3; Lerp clamps the final overshoot past
			// 1.
			t+=Time.deltaTime*speed;
			doorTransform.position = Vector3.Lerp(startPos,endPos,t);
			yield return null;
		}
	}
}
