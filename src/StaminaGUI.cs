/*
 * Draws the player's stamina bar from the Food and SpecialStamina stats and flashes it when
 * stamina is used. Stamina events redraw the bars and recolor the special bar for a new effect.
 * Active stamina use pokes the fader, and special stamina use makes the glow alternate for two
 * seconds.
 */
using UnityEngine;

public class StaminaGUI : MonoBehaviour
{	
	public GUIFader rootGUI;
	
	public GUIObject normalBar;

	public GUIObject specialBar;

	public GUIColorAlternator glowGUI;
	
	public UnitStats playerStats;
	
	public float fullBarWidth;
	
	/// <summary>
	/// Starts far in the past so the glow does not alternate at launch.
	/// </summary>
	private float _specialStaminaUseTime = -100;
	
	public void OnStaminaChange()
	{
		float curStamina = playerStats.GetStat(UnitStat.Food);
		float curSpecialStamina = playerStats.GetStat(UnitStat.SpecialStamina);
		float maxStamina = playerStats.GetStat(UnitStat.MaxFood);
		
		// Both bars scale against MaxFood. Example: Food 50, SpecialStamina 20, max 100 and
		// fullBarWidth 200 give a normal bar 100 wide and a special bar 40 wide that starts at x
		// 100.
		float percentNormal = curStamina / maxStamina;
		
		float percentSpecial = curSpecialStamina / maxStamina;
		
		float width = fullBarWidth * percentNormal;
		
		float widthSpecial = fullBarWidth * percentSpecial;
		
		Rect pixInset = normalBar.position.pixelInset;
		normalBar.position.pixelInset = new Rect(pixInset.xMin, pixInset.yMin, 
												width, pixInset.height);
		
		pixInset = specialBar.position.pixelInset;
		// The special bar starts where the normal bar ends, so the two read as one bar.
		specialBar.position.pixelInset = new Rect(width, pixInset.yMin, 
												widthSpecial, pixInset.height);
	}
	
	public void OnSpecialStaminaUsed()
	{
		_specialStaminaUseTime = Time.time;
	}
	
	public void OnNewStaminaEffect()
	{	
		glowGUI.color2 = PlayerStamina.instance.staminaEffect.color;
		specialBar.appearance.textureColor = PlayerStamina.instance.staminaEffect.color;
	}
	
	public void GlowGUI()
	{
		rootGUI.Poke();
	}

	// Use this for initialization
	void Start ()
	{
		PlayerStamina.instance.newStaminaEffectEvent += OnNewStaminaEffect;
		PlayerStamina.instance.staminaChangeEvent += OnStaminaChange;
		PlayerStamina.instance.specialStaminaUsedEvent += OnSpecialStaminaUsed;
		PlayerStamina.instance.nonPassiveStaminaUsedEvent += GlowGUI;
		
		playerStats.GetOnChangeObserver(UnitStat.MaxFood).Register(OnMaxStaminaChange);
		
		// Draws the bars once at start, since no change event has fired yet.
		OnStaminaChange();
	}
	
	void Update ()
	{
		if(Time.time - _specialStaminaUseTime < 2.0f) //within 2 seconds
		{
			glowGUI.alternate = true;
		}
		else
		{
			glowGUI.alternate = false;	
		}
	}	

	void OnMaxStaminaChange(float maxStamina)
	{
		OnStaminaChange();	
	}	
}
