using UnityEngine;

public class GenericObserverTest : MonoBehaviour {

	public Observer<string> observer = new Observer<string>();
	
	// Use this for initialization
	void Start () {
		// Register must run before Notify, or the test string has no listener.
		observer.Register(printFloat);
		observer.Notify("testing 123");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void printFloat(string message){
		print(message);
	}
}
