using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Common functionality for all effects
/// </summary>
public abstract class Effect : Conditional, IDescription
{
	public List<string> tags;

	private bool _isApplied;

	public System.Action transferredEvent;
	public event System.Action copyTransferredEvent;

	public event System.Action<bool> appliedStateChangedEvent;

	public string defaultDescription = string.Empty;

	/// <summary>
	/// Whether or not to run "Actions" on apply as well
	/// </summary>
	public bool runActionsOnApply = false;

	/// <summary>
	/// Applies an effect to the gameObject
	/// </summary>
	public virtual void Apply()
	{	
		// The applied flag guards against double application, which would double additive effects
		// such as speed or day length.
		if (!isApplied)
		{
			// Apply the effect by calling the method on the child *only if* not yet applied.
			OnApply();

			// Sometimes we want to run actions on apply. Let's do that.
			if (runActionsOnApply)
			{
				IAction[] actions = gameObject.GetInterfaces<IAction>();
				foreach (IAction action in actions)
				{
					action.DoAction(null);
				}
			}

			// Apply any effect modifiers
			EffectModifier[] modifiers = transform.GetComponentsInOnlyImmediateChildren<EffectModifier>();
			foreach (EffectModifier modifier in modifiers)
			{
				modifier.ModifyEffect(this);
			}
			
			// Set last, so appliedStateChangedEvent listeners see the effect after OnApply and
			// modifiers have run.
			isApplied = true;
		}
	}
	
	/// <summary>
	/// Unapplies this effect, presumably because the timing was up. To remove the effect entirely, use Remove()	
	/// </summary>
	public virtual void UnApply()
	{
		if (isApplied)
		{
			OnRemove();
			isApplied = false;
		}
	}

	public virtual bool CanApply(Transform target)
	{
		// A null target or an effect already applied can never apply again.
		if (isApplied == false && target)
		{	
			return CheckConditions(target);
		}

		return false;
	}

	/// <summary>
	/// UnApply runs before Destroy so OnRemove undoes the change even though OnDestroy would also
	/// try.
	/// </summary>
	public void Remove()
	{
		if (isApplied)
		{
			UnApply();
		}

		Destroy(gameObject);
	}

	/// <summary>
	/// Creates a copy of this effect and attaches it to target (if CanApply)
	/// </summary>
	public virtual Effect Transfer(Transform target)
	{	
		// The copy is only made when CanApply passes, so a failed transfer returns null without
		// creating an object.
		if (CanApply(target))
		{
			Effect newEffect = TransferWithoutApply(target);
			newEffect.Apply();
			return newEffect;
		}

		// No effect, return null
		return null;
	}

	public virtual Effect TransferWithoutApply(Transform target)
	{
		Effect newEffect = CopyAndMove(target);

		if (newEffect)
		{
			// OnTransferred is called directly here and again through transferredEvent, which
			// Start subscribes it to.
			newEffect.OnTransferred();
			if (copyTransferredEvent != null)
			{
				copyTransferredEvent();
			}

			if (newEffect.transferredEvent != null)
			{
				newEffect.transferredEvent();
			}

			return newEffect;
		}

		return null;
	}


	public static Effect[] Transfer(Transform from, Transform to)
	{
		// Get all effects from from
		Effect[] allEffects = from.GetComponentsInChildren<Effect>();
		
		// Transfer them one by one
		foreach (Effect effect in allEffects)
		{
			// Skips effects on the source object itself, transferring only those on its children.
			if (effect.transform != from)
			{
				effect.Transfer(to);
			}
		}
		
		return allEffects;
	}

	public static T[] TransferChildEffects<T>(Transform from, Transform to) where T : Effect
	{
		T[] rootEffects = from.GetComponentsInImmediateChildren<T>();
		List<T> newEffects = new List<T>();
		foreach (T rootEffect in rootEffects)
		{
			// A failed Transfer adds null, so the returned array can contain nulls.
			if (rootEffect.transform != from)
			{
				newEffects.Add(rootEffect.Transfer(to) as T);
			}
		}
		
		return newEffects.ToArray();
	}

	public static T[] TransferChildEffectsWithoutApply<T>(Transform from, Transform to) where T : Effect
	{
		T[] rootEffects = from.GetComponentsInImmediateChildren<T>();
		List<T> newEffects = new List<T>();
		foreach (T rootEffect in rootEffects)
		{
			if (rootEffect.transform != from)
			{
				newEffects.Add(rootEffect.TransferWithoutApply(to) as T);
			}
		}
		
		return newEffects.ToArray();
	}

	public static Effect[] TransferChildEffects(Transform from, Transform to)
	{
		return TransferChildEffects<Effect>(from, to);
	}

	public static void RemoveChildEffects<T>(Transform from) where T : Effect
	{
		T[] rootEffects = from.GetComponentsInImmediateChildren<T>();
		foreach (T rootEffect in rootEffects)
		{
			// Guards against effects already destroyed by an earlier Remove in this loop.
			if (rootEffect)
			{
				rootEffect.Remove();
			}
		}
	}

	public static void RemoveChildEffects(Transform from)
	{
		RemoveChildEffects<Effect>(from);
	}

	/// <summary>
	/// Applies all possible effects to t, including child Transforms
	/// </summary>
	public static void ApplyEffectsOnTransform(Transform t)
	{
		// Do the effects
		
		Effect[] effects = t.GetComponents<Effect>();
		foreach (Effect effect in effects)
		{
			if (effect.CanApply(t))
			{
				effect.Apply();
			}
		}
	}

	public static Effect[] GetChildEffects(Transform t)
	{
		return t.GetComponentsInImmediateChildren<Effect>();
	}

	public static Effect[] GetChildEffectsWithTag(Transform t, string effectTag)
	{
		Effect[] rawEffects = GetChildEffects(t);
		List<Effect> effectList = new List<Effect>();
		foreach (Effect effect in rawEffects)
		{
			// A null tags list throws here, so every effect needs an initialised list.
			if (effect.tags.Contains(effectTag))
			{
				effectList.Add(effect);
			}
		}

		return effectList.ToArray();
	}
	
	public static Effect GetChildEffectWithTag(Transform t, string effectTag)
	{
		Effect[] rawEffects = GetChildEffects(t);
		foreach (Effect effect in rawEffects)
		{
			if (effect.tags.Contains(effectTag))
			{
				return effect;
			}
		}
		
		return null;
	}
	
	protected override void Start()
	{
		base.Start();
		transferredEvent += OnTransferred;

	} 
	
	
	/// <summary>
	/// Destroying the object without Remove still reverts an applied effect.
	/// </summary>
	protected override void OnDestroy()
	{
		// If the child is destroyed, be sure to remove affects
		if (isApplied)
		{
			UnApply();
		}
	}
	
	// Effect methods to be overriden by children
	
	/// <summary>
	/// Applies the effects to the character
	/// </summary>
	protected virtual void OnApply()
	{

	}
	
	protected virtual void OnRemove()
	{

	}
	
	// Helper methods !
	protected Effect CopyAndMove(Transform target)
	{
		// This version copies the entire gameObject of the effect and returns this copy
		
		GameObject newEffectGO = Instantiate(gameObject) as GameObject;
		// Make sure to activate the new GO
		newEffectGO.SetActive(true);
		newEffectGO.transform.parent = target;
		newEffectGO.transform.localPosition = Vector3.zero;
		newEffectGO.transform.localRotation = Quaternion.identity;
		

		return newEffectGO.GetComponent<Effect>();
	}

	public virtual void OnTransferred()
	{
		// In case this is transferred
	}

	public virtual string description
	{
		get
		{
			// The leading newline lets descriptions be appended straight after other text.
			if (defaultDescription != string.Empty)
			{
				return "\nEffect: " + defaultDescription;
			}

			return string.Empty;
		}

	}

	public bool isApplied
	{
		get
		{
			return _isApplied;
		}

		private set
		{
			_isApplied = value;
			if (appliedStateChangedEvent != null)
			{
				appliedStateChangedEvent(_isApplied);
			}
		}
	}

	Transform IDescription.transform
	{
		get
		{
			return transform;
		}
	}
}
