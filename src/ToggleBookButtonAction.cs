/*
 * Toggles the book text view with the credit text when pressed.
 */
using UnityEngine;

public class ToggleBookButtonAction : MonoBehaviour {
    public TextAsset creditText;
	
	public void OnButtonPressed () {
        BookTextGUI.Toggle(creditText);
	}
}
