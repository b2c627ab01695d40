/*
 * Takes axe damage from hits with health clamped at zero; reaching zero adds a rigidbody so the
 * object falls, removed five seconds later.
 */
using UnityEngine;

public class TreeFallTest : MonoBehaviour {
	private int _hp = 10;
	
	public int hp{ 
		
		get{
			return _hp;
		}
		
		set{
			if(value < 0){
				value = 0;
			}
			
			// Fall fires only on the change from positive to zero, so later hits at zero add no
			// second rigidbody.
			if(_hp > 0 && value == 0){
				Fall();
			}
			
			_hp = value;
		}
	}
	
	public void OnHit( HitMessage hit){
		
		float power = hit.GetPower(HitMessageTag.Axe);
		
		// Power is floored, e.g. 2.7 removes 2 hp.
		hp-=Mathf.FloorToInt(power);
		
		foreach(HitMessageComponent h in hit.components){
			print (h.tag+" "+h.power);	
		}
		
	}
	
	public void Fall(){
		
		gameObject.AddComponent<Rigidbody>();
		
		Invoke("RemoveRigidBody", 5);
	}
	
	private void RemoveRigidBody(){
		if(rigidbody){
			Destroy(rigidbody);
		}
	}
}
