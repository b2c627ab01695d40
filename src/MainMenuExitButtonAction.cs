/*
 * Quits the application when the exit button calls ExitGame.
 */
using UnityEngine;

public class MainMenuExitButtonAction : MonoBehaviour
{
	public void ExitGame() 
	{
		Application.Quit();
	}
}
