/*
 * Swaps the player's hit sound on apply, to SoundMaster's default block sound or to newHitSound,
 * and restores the previous sound on removal.
 */
using UnityEngine;

public class ChangePlayerHitSoundEffect : Effect {
	
	public AudioClip newHitSound;
	private AudioClip _oldSound;

	public bool useDefaultBlockSound;
	
	protected override void OnApply()
	{
		_oldSound = Player.gameUnit.hitSound;
		if (useDefaultBlockSound)
		{
			Player.gameUnit.hitSound = SoundMaster.instance.defaultBlockSound;
		}
		else
		{
			Player.gameUnit.hitSound = newHitSound;
		}
	}
	
	protected override void OnRemove()
	{
		Player.gameUnit.hitSound = _oldSound;
	}
}
