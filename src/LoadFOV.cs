/*
 * Copies the saved field-of-view option onto this object's camera once, at Start.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class LoadFOV : MonoBehaviour 
{
	void Start()
	{
		camera.fieldOfView = GameOptionsMaster.instance.fieldOfView;
	}
}
