using UnityEngine;

public class CreateNewGameButtonAction : MonoBehaviour {
	public GUIObject nameTextbox;
	public GUIObject seedbox;
	public GUIToggle customSeedToggle;
	public GUIToggle hardcoreToggle;

	public void OnButtonPressed() {
		NewSaveParams newSaveParams = new NewSaveParams();

		// seed can be a string or an int
		if (customSeedToggle.currentIndex == 1) {
			newSaveParams.seedString = seedbox.text.text;
			// seed is a stable hash of the string
			newSaveParams.seed = Animator.StringToHash(seedbox.text.text);
		}
		else {
			// seed of 0 means no particular seed was specified
			newSaveParams.seed = 0;
			// seedstring can be displayed to user
			newSaveParams.seedString = "default";
		}

		if (hardcoreToggle.currentIndex == 1) {
			newSaveParams.hardcore = true;
		}

		string saveName = nameTextbox.text.text;
		if (saveName.Equals(string.Empty)) {
			// Each blank name consumes a number from the counter, even if AddSave then fails.
			saveName = "Game " + GetSaveNumber();
		}
		newSaveParams.name = saveName;

		int saveID = SaveMaster.AddSave(newSaveParams);

		// A negative ID means every save slot was taken.
		if (saveID >= 0) {
			SaveMaster.currentSaveID = saveID;
			// Load into the game
			Application.LoadLevel("AlexsTestScene");
		}
		else {
			Debug.LogError("Could not find an empty save.");
		}
	}

	/// <summary>
	/// Persists the incremented counter before returning, so numbers keep rising across sessions
	/// and are never reused.
	/// </summary>
	private int GetSaveNumber() {
		int numSaves;
		if (PlayerPrefs.HasKey("SaveNumber")) {
			numSaves = PlayerPrefs.GetInt("SaveNumber");
			numSaves += 1;
		}
		else {
			numSaves = 1;
		}
		PlayerPrefs.SetInt("SaveNumber", numSaves);
		return numSaves;
	}



}
