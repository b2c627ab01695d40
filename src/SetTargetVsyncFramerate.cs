using UnityEngine;

/// <summary>
/// Sets Application.targetFrameRate to targetFramerate, 60 by default, once in Awake.
/// </summary>
public class SetTargetVsyncFramerate : MonoBehaviour
{
	public int targetFramerate = 60;
	
	void Awake(){
		Application.targetFrameRate = targetFramerate;
	}
}
