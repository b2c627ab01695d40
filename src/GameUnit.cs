using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Every GameUnit reads and writes health through the required UnitStats, so the component must be
/// present before Awake runs.
/// </summary>
[RequireComponent(typeof(UnitStats))]
public class GameUnit : MonoBehaviour
{
	#region Public

	/// <summary>
	/// Called when health value is set to zero or below.
	/// </summary>
	public event Action deathEvent;
	
	/// <summary>
	/// Takes the damage event.
	/// </summary>
	public event Action<float,HitMessage> takeDamageEvent;
	
	/// <summary>
	/// Raw damage event.
	/// Called before damage is resolved against armor resistance.
	/// </summary>
	public event Action<HitMessage> rawDamageIncomingEvent;
	
	/// <summary>
	/// The model when the unit is alive.
	/// </summary>
	public GameObject model = null;
	
	/// <summary>
	/// The Unit Stats component.
	/// </summary>
	[HideInInspector]
	public UnitStats unitStats = null;
	
	/// <summary>
	/// The model used once this unit is dead.
	/// Ex: Instead of a corpse, switch to a "broken helmet" model.
	/// </summary>
	public GameObject deathModel = null;
	
	/// <summary>
	/// The hitable surfaces. Auto-assigned from the model.
	/// </summary>
	public HitableSurface[] hitableSurfaces = null;
	
	/// <summary>
	/// The exclusive hit types.
	/// If not empty, all hits not on this list are removed before
	/// being applied.
	/// </summary>
	public HitMessageTag[] exclusiveHitTypes = null;
	
	/// <summary>
	/// The excluded hit types.
	/// Any hits on this list are removed before being applied.
	/// </summary>
	public HitMessageTag[] excludedHitTypes = null;
	
	/// <summary>
	/// The unit's name.
	/// </summary>
	public string unitName = string.Empty;
	
	/// <summary>
	/// The hit message filters.
	/// If present, a hit message must pass all hit message filters
	/// to trigger onGameUnitHit.
	/// </summary>
	public List<HitMessageFilter> hitMessageFilters = new List<HitMessageFilter>();
	
	/// <summary>
	/// Initiate death sequence.
	/// This is automatically called when unit health drops to zero.
	/// Ex: Transitions to dead model, indacates death to spawn group, etc
	/// </summary>
	public void Die()
	{
		// Call overridable derrived method
		OnDeath();
		
		// Remove all particle effects
		Effect.RemoveChildEffects(transform);
		
		// Make sure all hitable surfaces are disabled
		foreach(HitableSurface hitableSurface in hitableSurfaces)
		{
			// Inactive surfaces stop further hits from reaching a dead unit; the player's respawn
			// switches them back on.
			hitableSurface.isActive = false;
		}
		
		// Call death event
		if(deathEvent != null)
		{
			// Death listeners run last, after OnDeath and the effect cleanup, so they see the unit
			// in its final dead state.
			deathEvent();
		}
	}

	/// <summary>
	/// Chains to the unit's hitable surfaces.
	/// When one of the surface is hit, pass the hit's contents to
	/// this.
	/// After chaining the event, this property can be safety ignored
	/// </summary>
	/// <param name="hit">Hit.</param>
	public virtual bool OnGameUnitHit(HitMessage hit)
	{
		// Filter out any hits messages that do not meet hit message check
		foreach(HitMessageFilter filter in hitMessageFilters)
		{
			// Any single filter that rejects the hit drops it whole, before any dedupe bookkeeping
			// or damage is applied.
			if(!filter.FilterHitMessage(hit))
				return false;
		}
		
		// Filter out repeat hit sources
		if(hit.transform)
		{
			// If this source has already caused damage this frame, do not apply damage again
			if(_damageSourcesThisFrame.Contains(hit.transform))
				return false;
			
			// Otherwise record the damage source
			_damageSourcesThisFrame.Add(hit.transform);
		}
		
		// Apply exclusivity filtering
		IsolateExclusiveHitTypes(hit);
		// Exclusive isolation runs first, then exclusions, so a tag listed in both arrays is
		// removed in the end.
		RemoveExcludedHitTypes(hit);
		
		// Call event
		if(rawDamageIncomingEvent != null)
		{
			// Listeners see the hit after type filtering but before armour, and any change they
			// make to it carries into the damage taken.
			rawDamageIncomingEvent(hit);
		}
		
		// Apply armor to refine hitmessage
		ApplyArmor(hit);
		
		// By default, just do a blanket subtraction from the hit's total damage
		float damage = hit.totalPower;
		// Health goes through its validator, which clamps it to between 0 and MaxHealth and fires
		// onHealthEqualsZero, and that in turn calls Die.
		unitStats.ModifyStat(UnitStat.Health, -damage);
		
		// Call take damage event
		if(takeDamageEvent != null && damage > 0)
		{
			// Fully resisted hits still count as applied, but they raise no damage event.
			takeDamageEvent(damage, hit);
		}
		
		// Set animator health
		if(animator)
		{
			animator.SetFloat("Health", unitStats.GetStat(UnitStat.Health));
		}
		// True means the hit got through the filters and dedupe, even if armour took it down to
		// zero.
		return true;
	}
	
	/// <summary>
	/// Gets a value indicating whether this <see cref="GameUnit"/> is dead.
	/// </summary>
	/// <value><c>true</c> if is dead; otherwise, <c>false</c>.</value>
	public bool isDead
	{
		// Health never drops below 0 because of the validator, so this is in effect a check for
		// exactly zero.
		get
		{
			// If health drops to zero or below, unit is dead
			if(unitStats.GetStat(UnitStat.Health) <= 0)
				return true;
			
			return false;
		}
	}
	
	#endregion	
	
	
	#region Protected
	
	/// <summary>
	/// The damage sources this frame.
	/// </summary>
	protected List<Transform> _damageSourcesThisFrame = new List<Transform>();
	
	/// <summary>
	/// The animator.
	/// </summary>
	protected Animator animator;
	#endregion
	
	#region Monobehaviour Callbacks
	
	/// <summary>
	/// Sets up the unit, then calls OnAwake.
	/// </summary>
	public virtual void Awake ()
	{
		// Get reference to UnitStats
		unitStats = GetComponent<UnitStats>();
		
		// If model is not present, instantiate a version
		if(model && !model.activeInHierarchy)
		{
			// A model that is inactive in the hierarchy is treated as a prefab and replaced by a
			// live copy parented at this unit's origin.
			model = Instantiate(model) as GameObject;
			model.transform.parent = transform;
			model.transform.localPosition = Vector3.zero;
			model.transform.localRotation = Quaternion.identity;
			model.transform.localScale = Vector3.one;
		}
		
		// Get animator, if animated
		if(model)
		{
			animator = model.GetComponent<Animator>();
		}
		
		// Auto assign hitable surfaces in model
		if(model)
		{
			// Surfaces are replaced by the ones found under the model, so the inspector list only
			// counts when there is no model.
			hitableSurfaces = model.transform.GetComponentsInChildrenRursively<HitableSurface>();
		}
		
		// Attach unit-level game hit event to each hitable surface
		foreach(HitableSurface hitableSurface in hitableSurfaces)
		{
			// Attach local on game unit hit method
			// If the sufaces is hit, the unit will react as-a-whole
			hitableSurface.surfaceHit += OnGameUnitHit;
		}
		
		// Call overridable derived method
		OnAwake();
	}
	
	/// <summary>
	/// Raises the start event.
	/// </summary>
	public virtual void Start ()
	{
		// Attach Die to health depletion event
		unitStats.onHealthEqualsZero.Register(Die);
		
		// If the unit begins with zero health, kill
		if(unitStats.GetStat(UnitStat.Health) == 0)
		{
			// Starting health of exactly 0 gives no transition from positive to zero, so the
			// validator would never have fired Die.
			Die();
		}
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	protected virtual void Update ()
	{
		// The dedupe list lasts one frame, so each source can land at most one hit per frame on
		// this unit.
		_damageSourcesThisFrame.Clear();
	}
	
	
	/// <summary>
	/// Raises the on destroy event.
	/// </summary>
	public void OnDestroy()
	{
		// Call overridable method
		OnTerminate();
	}
	#endregion
	
	#region Virtual Methods
	protected virtual void OnAwake()
	{
		// Empty
	}
	
	protected virtual void OnDeath()
	{
		// Empty
	}
	
	protected virtual void OnTerminate()
	{
		// Empty
	}
	#endregion
	
	#region Private Methods
	
	/// <summary>
	/// Applies armor such that only unresisted damage remains.
	/// </summary>
	/// <param name="hit">Hit.</param>
	private void ApplyArmor(HitMessage hit)
	{
		// Apply all elemental types of armor
		ApplyArmor(hit, UnitStat.AxeArmor, HitMessageTag.Axe);
		// Each element is reduced by power / (1 + 0.5 * resist / power); for example power 10 with
		// resist 10 leaves 10 / 1.5 ≈ 6.67.
		ApplyArmor(hit, UnitStat.PickArmor, HitMessageTag.Pick);
		ApplyArmor(hit, UnitStat.PierceArmor, HitMessageTag.Pierce);
		ApplyArmor(hit, UnitStat.SlashArmor, HitMessageTag.Slash);
		ApplyArmor(hit, UnitStat.BluntArmor, HitMessageTag.Blunt);
		ApplyArmor(hit, UnitStat.HeatResist, HitMessageTag.Heat);
		ApplyArmor(hit, UnitStat.ColdResist, HitMessageTag.Cold);
		ApplyArmor(hit, UnitStat.ExplosionArmor, HitMessageTag.Explosion);
		ApplyArmor(hit, UnitStat.PoisonResistance, HitMessageTag.Poison);
		
		// Apply flat armor
		float armor = unitStats.GetStat(UnitStat.Armor);
		if(armor != 0)
		{
			// Flat armour comes off after the element resistances and before the physical pass;
			// it takes a component down to zero, never below, so a weak hit does no harm.
			hit.ModifyAll(-armor, 0);
		}
		
		// Apply physical meta armor
		ApplyPhysicalArmor(hit);
	}
	
	/// <summary>
	/// Applies resistance across elements of HitMessage.
	/// Example: UnitStat.HeatResist will check for HitMessageTag.Heat and block accordingly
	/// </summary>
	/// <param name="hit">Hit.</param>
	/// <param name="armorStat">Armor stat.</param>
	/// <param name="hitTag">Hit tag.</param>
	private void ApplyArmor(HitMessage hit, UnitStat armorStat, HitMessageTag hitTag)
	{
		float power = hit.GetPower(hitTag);
		float resist = unitStats.GetStat(armorStat);
		
		// If there's any power in the element type
		if(power > 0)
		{
			// Zero or negative power is left as it is, which also keeps the division away from a
			// zero divisor.
			float quotient = resist / power;
			float resultingStrength = 1 / (1 + 0.5f * quotient);
			hit.SetPower(hitTag, power * resultingStrength);
		}
	}
	
	/// <summary>
	/// Applies all the physical types of armor.
	/// </summary>
	/// <param name="hit">Hit.</param>
	private void ApplyPhysicalArmor(HitMessage hit)
	{
		ApplyArmor(hit, UnitStat.PhysicalArmor, HitMessageTag.Axe);
		ApplyArmor(hit, UnitStat.PhysicalArmor, HitMessageTag.Pick);
		ApplyArmor(hit, UnitStat.PhysicalArmor, HitMessageTag.Pierce);
		ApplyArmor(hit, UnitStat.PhysicalArmor, HitMessageTag.Slash);
		ApplyArmor(hit, UnitStat.PhysicalArmor, HitMessageTag.Blunt);
		ApplyArmor(hit, UnitStat.PhysicalArmor, HitMessageTag.Explosion);
	}
	
	/// <summary>
	/// Removes all ElementTypes except for the specified
	/// element type(s).
	/// </summary>
	private void IsolateExclusiveHitTypes(HitMessage hit)
	{
		// If exclusive ElementTypes are present, remove all other types
		if(exclusiveHitTypes.Length > 0)
		{
			// An empty exclusive list means every hit type is allowed.
			hit.RemoveOthers(exclusiveHitTypes);
		}
	}
	
	/// <summary>
	/// Removes all ElementTypes in excludedElementTypes
	/// </summary>
	/// <param name="hit">Hit.</param>
	private void RemoveExcludedHitTypes(HitMessage hit)
	{
		foreach(HitMessageTag tag in excludedHitTypes)
		{
			hit.Remove(tag);
		}
	}
	#endregion
}
