/*
 * Each physics step sets x to scale × sin(time × speed), which swings between -scale and scale
 * while y and z stay fixed.
 */
using UnityEngine;

public class TestMoveObject : MonoBehaviour {
	
	public float scale = 1.0f;
    public float speed = 1.0f;
	
	void FixedUpdate () 
	{
        float x = Mathf.Sin(Time.time * speed) * scale;
        transform.position = new Vector3(x, transform.position.y, transform.position.z);
		
	}
}
