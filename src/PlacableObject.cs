/*
 * A projectable object that the player positions and then confirms. Starting projection binds
 * Fire1 to Place and Fire2 to Cancel, and stopping projection unbinds them. Place finishes only
 * when the base class reports a valid position: it then stops projecting and raises
 * donePlacingEvent with true, while Cancel raises it with false.
 */
using UnityEngine;
using System;

public class PlacableObject : ProjectableObject 
{
	public AudioClip invalidPlacementSound;
	public AudioClip validPlacementSound;
	public string validPlacementMessage;
	public string invalidPlacementMessage = "That can't be placed there";
	public string startPlacementMesssage = "Left click to place. Q and E to rotate";
	
	public event Action<bool> donePlacingEvent;
	
	public void Place()
	{
		// An invalid attempt leaves projection and the input bindings active, so the player can
		// try again.
		if (_inValidPosition)
		{
			StopProjecting();
			
			if (donePlacingEvent != null) { donePlacingEvent(true); }
			
			SoundMaster.PlayQuick(validPlacementSound);
			GUIMaster.ShowInfoText(validPlacementMessage);
		}
		else
		{
			SoundMaster.PlayQuick(invalidPlacementSound);
			GUIMaster.ShowInfoText(invalidPlacementMessage);
		}
	}
	
	public void Cancel()
	{
		StopProjecting();
		if (donePlacingEvent != null) { donePlacingEvent(false); }	
	}
	
	public override void StartProjecting ()
	{
		base.StartProjecting();
		InputMaster.Register(InputActionType.Fire1, Place);
		InputMaster.Register(InputActionType.Fire2, Cancel);
		
		if (startPlacementMesssage != string.Empty)
		{
			GUIMaster.ShowInfoText(startPlacementMesssage);
		}
	}
	
	public override void StopProjecting ()
	{
		base.StopProjecting();
		InputMaster.Unregister(InputActionType.Fire1, Place);
		InputMaster.Unregister(InputActionType.Fire2, Cancel);
	}
}
