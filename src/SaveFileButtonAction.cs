/*
 * Picks a save slot from its button label. An "Empty" label hides the button and shows the seed
 * dialog. Any other label is stored as the save prefix, then the game loads.
 */
using UnityEngine;

public class SaveFileButtonAction : MonoBehaviour {
	public int saveFileID;
	public GUIObject seedSelectDialog;

	public void OnButtonPressed () {
		GUIObject mySelf = GetComponent<GUIObject>();
		if (mySelf.text.text == "Empty") {
			mySelf.Hide ();
			seedSelectDialog.Show ();
		}
		else {
			PlayerPrefs.SetString("SavePrefix", mySelf.text.text);
			Application.LoadLevel("AlexsTestScene");
		}
	}

	private void OnSeedSelected (string seed) {

	}
}
