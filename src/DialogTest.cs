using UnityEngine;

public class DialogTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GUIMaster.OpenDialog("test dialog","Si","Na",DialogResponse);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The dialog calls this with the chosen answer, and both outcomes only print.
	/// </summary>
	public void DialogResponse(bool answer){
		if(answer){
			print("Got true");
		}else{
			print("Got false");
		}
	}
}
