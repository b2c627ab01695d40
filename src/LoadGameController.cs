/*
 * Lists the save slots on an array of buttons and handles loading and deleting saves. RefreshGUI
 * first blanks and disables every button. It then writes each non-empty save name onto the button
 * with the same index, stopping at the shorter of the two arrays. LoadGame sets the current save
 * ID and loads the game scene. DeleteGameConfirmation ignores empty slots; otherwise it fills in
 * the dialog box and hooks its okay button to delete that slot and refresh the list.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadGameController : MonoBehaviour 
{
	public DialogBoxController dialogBox;
    public Button[] saveButtons;

	public void Open() {
        RefreshGUI();
    }

    private void RefreshGUI()
    {
        HideAllButtons();

        string[] saveNames = SaveMaster.GetSaveNames(SaveMaster.saveSlots);

        // With 3 save names and 5 buttons, buttons 3 and 4 stay blank and disabled.
        for (int i=0; i<saveNames.Length && i<saveButtons.Length; i++)
        {
            if( saveNames[i] != string.Empty )
            {
                saveButtons[i].GetComponentInChildren<Text>().text = saveNames[i];
                saveButtons[i].enabled = true;
            }
            
        }
    }

    private void HideAllButtons()
    {
        foreach (Button button in saveButtons)
        {
            button.GetComponentInChildren<Text>().text = string.Empty;
            button.enabled = false;
        }
    }


    public void LoadGame( int SaveID )
    {
        SaveMaster.currentSaveID = SaveID;
        Application.LoadLevel("JohnsTestScene");
    }

    public void DeleteGameConfirmation(int saveNumber)
    {
        string[] saveNames = SaveMaster.GetSaveNames(SaveMaster.saveSlots);
        if (saveNames[saveNumber] == "")
        {
            return;
        }
        dialogBox.EnableDialog();
        Debug.Log("About to set dialog text");
        dialogBox.dialogText.text = saveNames[saveNumber] + "\n\nAre you sure you want to delete this save?";

        Debug.Log("About to set button text");
        dialogBox.okayButton.GetComponentInChildren<Text>().text = "Delete";
        Debug.Log("About to enable dialog");
        Debug.Log("About to set button action");
        // The listener is added each time the dialog opens; EnableDialog clears the earlier ones.
        dialogBox.okayButton.onClick.AddListener(() =>
        {
            DeleteGame(saveNumber);
            RefreshGUI();
        });
    }

    public void DeleteGame( int saveNumber )
    {
        SaveMaster.DeleteSave( saveNumber );

    }

}
