/*
 * Each physics step adds a sine offset to x, so the object sways; distance scales each step's
 * offset.
 */
using UnityEngine;

public class MoveBackAndForthTest : MonoBehaviour {
	public float distance = .1f;
	public float timeScalar = 1;
	
	void FixedUpdate () {
		Vector3 pos = transform.position;
		transform.position = new Vector3(pos.x+(Mathf.Sin(Time.time*timeScalar)*distance),pos.y,pos.z);
	}
}
