using UnityEngine;

public class TestAISoundMaker : MonoBehaviour {
	public float volume = -1;
	
	// Use this for initialization
	void Start () {
		InputMaster.Register(InputActionType.Debg,KeyPressType.Down, MakeSound);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void MakeSound(){
		// The input callback fires even while the component is disabled, so this check is needed.
		if(enabled){
			AIHearing.MakeSound(transform,volume);
		}
	}
}
