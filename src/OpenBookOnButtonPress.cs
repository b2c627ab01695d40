/*
 * Toggles the book text view with the assigned text asset when pressed.
 */
using UnityEngine;

public class OpenBookOnButtonPress : MonoBehaviour {
    public TextAsset textAsset;

    public void OnButtonPressed() {
        BookTextGUI.Toggle(textAsset);
    }
}
