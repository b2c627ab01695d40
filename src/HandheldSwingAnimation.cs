/*
 * Melee swing action: starting it spends stamina, then the hand animation's damage-period events
 * enable and disable the parent's cast colliders. The first collision disables them, builds a hit
 * message from a copy of the template run through conditional and child modifiers, strength
 * scaling and critical rolls, raises swingHitEvent, sends OnHit to the target and plays a sound
 * chosen by the target's surface. Each exit path unsubscribes from the damage-period event so a
 * later swing starts clean.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(SurfaceHitSound))]
public class HandheldSwingAnimation : AnimatedHandheldAction 
{
	public AudioClip audioClip;
	public float staminaCost;
	public HitMessage hitMessage;
	public float collisionStartTime;
	public float collisionEndTime;
	public string descriptionPrefix;
	public bool bounceOff = true; //stops animation on hit

	public event Action<RaycastHit, HitMessage> swingHitEvent;

	/// <summary>
	/// Cast colliders of the parent object, gathered in Start.
	/// </summary>
	private CastCollider[] _colliders;
	private SurfaceHitSound _hitSound;
	private float _soundOnHitVolume = 10;

	protected override void OnStartAction()
	{
		// If stamina can't be spent, the action ends at once without subscribing or running the
		// base start.
		if (Player.combatStaminaController.UseStamina(staminaCost)) {
			Player.instance.handAnimationEventCatcher.damagePeriodEvent += OnAnimationDamagePeriodChange;
			base.OnStartAction();
		}
		else {
			ActionStopped();
		}
	}
	
	protected override void OnInterruptAction()
	{
		base.OnInterruptAction();
		Player.instance.handAnimationEventCatcher.damagePeriodEvent -= OnAnimationDamagePeriodChange;
		// Cancels any pending Invoke calls on this component before the colliders are shut off.
		CancelInvoke();
		DisableColliders();
	}
	
	public void OnCastCollision(RaycastHit hit)
	{
		// Disabling first limits each swing to one registered hit.
		DisableColliders();
		Player.instance.handAnimationEventCatcher.damagePeriodEvent -= OnAnimationDamagePeriodChange;
		
		hitMessage.point = hit.point;
		// Every change below goes to the object returned by Copy, leaving hitMessage as the
		// template for the next swing.
		HitMessage modifiedHitMessage = hitMessage.Copy();
		ConditionalHitMessageModifier[] conditionalModifiers = GetComponents<ConditionalHitMessageModifier>();
		foreach (ConditionalHitMessageModifier conditionalModifier in conditionalModifiers) {
			conditionalModifier.Run(modifiedHitMessage, hit);
		}
		// Modifiers run in order: conditional ones on this object, then those in the parent's
		// immediate children, then those in this object's immediate children.
		HitMessageModifier[] modifiers = transform.parent.GetComponentsInImmediateChildren<HitMessageModifier>();
		foreach (HitMessageModifier modifier in modifiers) {
			modifier.ModifyHitMessage(modifiedHitMessage);
		}
		modifiers = transform.GetComponentsInImmediateChildren<HitMessageModifier>();
		foreach (HitMessageModifier modifier in modifiers) {
			modifier.ModifyHitMessage(modifiedHitMessage);
		}

		//scale hit message by the users strength
		float strength = Player.unitStats.GetStat(UnitStat.Strength);
		if (strength < 0) strength = 0;
		// A strength of 25 gives a factor of 1.25; a negative strength is clamped to 0, giving 1.
		modifiedHitMessage.ScalePhysicalPowers(strength / 100f + 1);

		modifiedHitMessage.RandomizeAndCrit(Player.unitStats.GetStat(UnitStat.CritChance), Player.unitStats.GetStat(UnitStat.CritMultiplier));
		modifiedHitMessage.transform = Framework.playerTransform;
		// Listeners see the final message before the target receives it.
		if (swingHitEvent != null) {
			swingHitEvent(hit, modifiedHitMessage);
		}

		Effect.TransferChildEffects(transform.parent, hit.transform);
		hit.transform.SendMessage("OnHit", modifiedHitMessage, SendMessageOptions.DontRequireReceiver);
		if (bounceOff) { StopAnimation(); }

		HitableSurface hitSurface = hit.transform.GetComponent<HitableSurface>();
		// Targets without a HitableSurface use the default surface sound.
		SurfaceType surfaceType = SurfaceType.Default;
		if (hitSurface) {
			surfaceType = hitSurface.type;
		}
		_hitSound.Play(surfaceType);
		AIHearing.MakeSound(transform, _soundOnHitVolume);
	}
	
	protected override void OnStopAction()
	{
		base.OnStopAction();
		Player.instance.handAnimationEventCatcher.damagePeriodEvent -= OnAnimationDamagePeriodChange;
	}
	
	protected override void Start()
	{
		base.Start();
		// Colliders are taken from the parent object, not this one.
		_colliders = transform.parent.GetComponents<CastCollider>();
		_hitSound = GetComponent<SurfaceHitSound>();
	}
	
	private void OnAnimationDamagePeriodChange(bool isDamagePeriod)
	{
		// The start of a damage period enables the colliders; its end also unsubscribes, so each
		// swing uses one period.
		if (isDamagePeriod) {
			EnableColliders();
		}
		else {
			Player.instance.handAnimationEventCatcher.damagePeriodEvent -= OnAnimationDamagePeriodChange;
			DisableColliders();
		}
	}

	protected override bool CheckInternalConditions(object o)
	{
		if (!base.CheckInternalConditions(o) || !Player.combatStaminaController.HaveEnoughStamina(staminaCost)) {
			return false;
		}
		return true;
	}

	private void OnSwingHit(RaycastHit hit, HitMessage hitMessage)
	{
		print("transferring effects");

		Effect.Transfer(transform.parent, hit.transform);
	}
	
	private void EnableColliders()
	{
		if (audioClip && audio)
		{
			audio.clip = audioClip;
			audio.Play();
		}
		
		foreach (CastCollider col in _colliders) {
			col.EnableCollider(OnCastCollision);
		}
	}

	private void DisableColliders()
	{
		foreach (CastCollider col in _colliders) {
			col.DisableCollider();
		}
	}

	#region IDescription implementation

	public override string description {
		get {
			// Clip length in seconds times 60, rounded: a 0.5 second clip reads as 30 delay.
			int delayRoundedInt = Mathf.RoundToInt(clip.length * 60);
			string desc = "\n" + descriptionPrefix + " " + hitMessage.description + " " + delayRoundedInt + " delay ";
			if (staminaCost > 0) {
				desc += " (" + staminaCost + " Stamina)";
			}
			return desc;
		}
	}

	#endregion
}
