/*
 * An addon whose run completes at once and whose condition check returns the inspector flag;
 * finalizing prints the object's name.
 */
using UnityEngine;

public class TestAddon : Addon{
	
	public bool conditionCheckReturn = false;
	
	public override void OnRunAddon(){
		RunComplete();
    }
	
    public override bool OnCheckCondition(){
		return conditionCheckReturn;
    }
	
    public override void OnFinalize(){
		print ("Finalizing "+transform.name);
    }
	
}
