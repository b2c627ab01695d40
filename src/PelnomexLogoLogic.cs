/*
 * Shows a splash screen for screenDurationSeconds, or until a key or mouse press, then either
 * quits or loads the MainMenu scene, depending on exitOnDone.
 */
using UnityEngine;

public class PelnomexLogoLogic : MonoBehaviour {

	public float screenDurationSeconds = 5;

	public bool exitOnDone;

	// Use this for initialization
	void Start () 
	{
		Invoke("ContinueToMenu",screenDurationSeconds);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnGUI()
	{
		// OnGUI can run several times per frame, but only key-down and mouse-down events continue.
		if(Event.current.type == EventType.KeyDown || Event.current.type == EventType.MouseDown)
		{
			ContinueToMenu();
		}
	}

	private void ContinueToMenu()
	{
		if(exitOnDone)
		{
			Application.Quit();
		}
		else
		{
			Application.LoadLevel("MainMenu");
		}
	}
}
