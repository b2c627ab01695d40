/*
 * Builds a new save from the new-game form and starts the game scene. With the custom toggle on,
 * the seed comes from the seed box; otherwise it is 0 with the string "default". An empty name
 * becomes "Game N", with N taken from a counter kept in PlayerPrefs. SaveMaster.AddSave returns
 * the new save ID. A negative ID shows a dialog saying the slots are full, and the scene is not
 * loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateNewGameButtonActionBeta : MonoBehaviour
{
	public InputField 	nameTextbox;
	public InputField 	seedbox;
	public Toggle 		customSeedToggle;
	public Toggle		hardcoreToggle;
	public DialogBoxController  dialogBox;

	public void OnButtonPressed()
	{
		NewSaveParams newSaveParams = 
			new NewSaveParams();
		
		if( customSeedToggle.isOn )
		{
			newSaveParams.seedString = seedbox.text.text;
			// The seed is a stable hash of the text, so the same text gives the same seed in every run.
			newSaveParams.seed = Animator.StringToHash(seedbox.text.text);
			Debug.Log("Custom seed: " + seedbox.text.text);
		}
		else
		{
			newSaveParams.seed = 0;
			newSaveParams.seedString = "default";
		}

		if( hardcoreToggle.isOn )
		{
			newSaveParams.hardcore = true;
		}
		else
		{
			newSaveParams.hardcore = false;
		}

		string saveName = nameTextbox.text.text;

		if( saveName.Equals( string.Empty ) )
		{
			saveName = "Game " + GetSaveNumber();
		}

		newSaveParams.name = saveName;

		int saveID = SaveMaster.AddSave( newSaveParams );

		if( saveID >= 0 )
		{
			SaveMaster.currentSaveID = saveID;
			Application.LoadLevel("JohnsTestScene");
		}
		else
		{
			Debug.LogError("Could not find an empty save.");
			ShowErrorDialog();
		}
	}
	
	/// <summary>
	/// Each call raises the stored counter by one, so the first unnamed game is "Game 1" and the
	/// next "Game 2"; the counter lasts across runs.
	/// </summary>
	private int GetSaveNumber() {
		int saveNumber;
		
		if( PlayerPrefs.HasKey("SaveNumber") )
		{
			saveNumber = PlayerPrefs.GetInt("SaveNumber");
			saveNumber ++;
		}
		else {
			saveNumber = 1;	
		}
		
		PlayerPrefs.SetInt("SaveNumber", saveNumber );
		
		return saveNumber;
	}

	private void ShowErrorDialog() {
		dialogBox.Enable1ButtonDialog("Save game slots are full!");
	}
}
