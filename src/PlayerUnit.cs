using UnityEngine;

public class PlayerUnit : GameUnit, ISavable
{
	public GUIObject deathGUI;
	public AudioClip hitSound;
	
	public float deathDuration = 3;
	
	/// <summary>
	/// Saves the current health.
	/// </summary>
	public void OnSave(string prefix)
	{
		float health = unitStats.GetStat(UnitStat.Health);
		
		// Save current health
		PlayerPrefs.SetFloat(prefix + "PlayerHealth", health);
	}
	
	public void OnLoad(string prefix)
	{
		string keyStr = prefix + "PlayerHealth";
		
		// Load saved health
		if(PlayerPrefs.HasKey(keyStr))
		{
			float health = PlayerPrefs.GetFloat(keyStr);
			unitStats.SetStat(UnitStat.Health, health);
		}
		else
		{
			// With no saved value the player starts at full MaxHealth.
			unitStats.SetStat(UnitStat.Health, unitStats.GetStat(UnitStat.MaxHealth));
		}
	}
	
	/// <summary>
	/// Deletes any information stored for the save on this object.
	/// Invoked before the save is deleted and a new load from inital defaults
	/// occurs.
	/// </summary>
	/// <param name="prefix">Prefix.</param>
	public void OnDeleteSave(string prefix)
	{
		string keyStr = prefix+"PlayerHealth";
		PlayerPrefs.DeleteKey(keyStr);
	}
	
	#region Callbacks
	protected override void OnAwake ()
	{
		//  Register self with save master
		SaveMaster.RegisterSavable(this);
	}
	
	public override void Start ()
	{
		base.Start ();
		
		// Subscribe to damage event
		takeDamageEvent += GUIMaster.ShowIncomingDamage;
		takeDamageEvent += PlayCameraHitAnimation;
	}
	
	protected override void OnDeath ()
	{
		// Show failure gui
		if(deathGUI)
		{
			deathGUI.Show();
		}
		
		// Freeze player movement
		CharacterMotor motor = Framework.playerTransform.GetComponent<CharacterMotor>();
		// Movement and input stay frozen until RespawnAfterDeath, which runs deathDuration seconds
		// later.
		motor.enabled = false;
		
		// Freeze player input
		InputMaster.MuteAll();
		
		// Respawn defered after delay
		Invoke("RespawnAfterDeath", deathDuration);
	}
	
	public override bool OnGameUnitHit (HitMessage hit)
	{
		bool didApplyDamage = base.OnGameUnitHit(hit);
		
		// If poison damage exclusively, do not play hit sound or animation
		if(didApplyDamage)
		{
			// Don't play hit sound for poison only
			if(hit.IsExclusivelyType(HitMessageTag.Poison))
				return true;
			
			// Play hit sound
			if(audio)
			{
				audio.clip = hitSound;
				audio.Play();
			}
		}
		return didApplyDamage;
	}
	
	/// <summary>
	/// Does the look left animation.
	/// </summary>
	private void PlayCameraHitAnimation(float damage, HitMessage hit)
	{
		// Don't do left-right animation if poison damage is the only component
		if(hit.IsExclusivelyType(HitMessageTag.Poison))
			return;
		
		
		if(RandomExtensions.Roll(0.5f))
		{
			Player.instance.cameraAnimator.SetTrigger("Damaged1");
		}
		else
		{
			Player.instance.cameraAnimator.SetTrigger("Damaged2");
		}
	}
	
	/// <summary>
	/// Respawns the after death.
	/// </summary>
	private void RespawnAfterDeath()
	{
		// Check if hardcore
		int isHardcore = PlayerPrefs.GetInt(SaveMaster.currentSaveID + "Hardcore");
		// Hardcore mode deletes the whole save slot and goes back to the menu instead of
		// respawning.
		if(isHardcore == 1)
		{
			SaveMaster.DeleteSave(SaveMaster.currentSaveID);
			
			// Pass control
			Application.LoadLevel("MainMenu");
		}
		else
		{
			// close failure gui
			if(deathGUI)
				deathGUI.Hide();
			
			// enable Player movement
			CharacterMotor motor = Framework.playerTransform.GetComponent<CharacterMotor>();
			motor.enabled = true;
			
			// Unfreeze player input
			InputMaster.UnmuteAll();
			
			// Reactivate hitablesurfaces
			foreach (HitableSurface hitableSurface in hitableSurfaces)
			{
				// Die turned these surfaces off, and the unit takes no hits until they are
				// switched back on.
				hitableSurface.isActive = true;
			}
			
			// Load player health
			SaveMaster.InitialLoad();
		}
	}
	
	
	#endregion
}
