/*
 * Saves the game after a confirmation dialog, but only while the player's floor transform has a
 * Terrain component. The check runs before the dialog opens and again in the callback, because the
 * player may have moved in between. If either check fails, an info message is shown and nothing is
 * saved.
 */
using UnityEngine;

public class SaveButtonAction : MonoBehaviour
{
	public string dialogMessage = "This will overwrite the previous save. Are you sure?";

	public void OnButtonPressed()
	{
		if( CheckConditions() ) {
			GUIMaster.OpenDialog( dialogMessage, "Yes", "No", DialogCallback );
		}
	}

	private void DialogCallback( bool answer )
	{
		if( answer && CheckConditions() ) {
			SaveMaster.Save();
		}
	}

	private bool CheckConditions() {
		Transform floor = Framework.playerMovement.floorTransform;

		if( floor ) {
			Terrain floorTerrain = floor.GetComponent<Terrain>();

			if( floorTerrain ) {
				return true;	
			}
		}

		GUIMaster.ShowInfoText( "You cannot save here. Find some solid ground and try again." );
		return false;
	}
}
