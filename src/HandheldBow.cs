/*
 * Drives a first-person bow. The secondary action aims; the primary action aims and draws;
 * releasing the primary while aimed, drawing and notched fires the arrow. To notch, the bow spawns
 * the prefab referenced by the active container's Arrow-tagged item, animates it from the quiver
 * to the string, and a coroutine then holds it at the notch each frame. Hand moves run through
 * _handGhettoAnimator, whose completion callback sets aimed. Draw time, capped at one second,
 * scales both arrow force and hit power.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class HandheldBow : HandheldModel
{
	public Vector3 aimingPosition;

	public Vector3 aimingRotation;

	public float aimSpeed = 1;

	public float baseArrowSpeed = 100;
	
	public float drawSpeed = 1; //animation speed multuplier
	
	public Transform arrowNotchPoint;
	
	public Transform arrowRestPoint;
	
	/// <summary>
	/// Local start position of a newly spawned arrow before it animates onto the string.
	/// </summary>
	public Vector3 arrowQuiverLocation = new Vector3(0.3f,1,-0.5f);
	
	public AudioClip stringDrawSound;
	
	public AudioClip stringReleaseSound;

	public float loudness = 10;

	/// <summary>
	/// Multiplied with the draw-time factor to scale the fired arrow's hit powers.
	/// </summary>
	public float arrowHitMultiplier = 1; 

	/// <summary>
	/// Added to each fired arrow's hit message; ModifyHitMessages appends components to it.
	/// </summary>
	public HitMessage arrowHitMessageAddition;

	[Range(0,1)]
	public float effectTransferChance;

	private Vector3 _defaultPosition;

	private Vector3 _defaultRotation;

	private Transform _arrowTransform;

	private Item _arrowItem;

	private Arrow _arrowScript;
	
	/// <summary>
	/// Time.time when the draw began; ReleaseArrow measures draw length from it.
	/// </summary>
	private float drawStartTime;

	private bool _action1Down;

	/// <summary>
	/// While the secondary is held, releasing the primary keeps the bow aimed.
	/// </summary>
	private bool _action2Down;
	
	private Animator anim;
	private int drawBowAnimID;
	
	/// <summary>
	/// Notch and rest points in bow-local space, captured at Start as the target for the
	/// quiver-to-string animation.
	/// </summary>
	private Vector3 _baseNotchPoint;
	
	private Vector3 _baseRestPoint;

	/// <summary>
	/// Becomes true only when the hand reaches the aim pose; while true, hand bob is off and the
	/// camera's IdleMovement flag is set.
	/// </summary>
	private bool aimed
	{
		get
		{
			return _aimed;
		}
		set
		{
			_aimed = value;
			if(_aimed)
			{
				HandAnimator.bob = false;
				Player.instance.cameraAnimator.SetBool("IdleMovement",true);

			}
			else
			{
				HandAnimator.bob = true;
				Player.instance.cameraAnimator.SetBool("IdleMovement",false);
			}
		}
	}
	
	private bool _aimed;

	/// <summary>
	/// True from the moment aiming starts, before the pose is reached; sprinting is disabled while
	/// it is set.
	/// </summary>
	private bool aiming
	{
		get
		{
			return _aiming;
		}
		set
		{
			_aiming = value;

			if(value)
			{
				PlayerMovement.sprintEnabled = false;
			}
			else
			{
				PlayerMovement.sprintEnabled = true;
			}
		}
	}

	private bool _aiming;

	private bool _drawing;
	
	/// <summary>
	/// True only after the notch animation finishes; drawing and firing both require it.
	/// </summary>
	private bool _notched;

	/// <summary>
	/// Registers for active-item updates and resets every input and state flag; the arrow is
	/// notched only when the activation animation completes.
	/// </summary>
	public override void OnActivated()
	{
		base.OnActivated();
		Inventory.instance.activeItemContainer.onUpdateContainer.Register(OnUpdateInventoryActiveItems);

		_action1Down = false;
		_action2Down = false;

		_notched = false;

		aiming = false;
		_drawing = false;
		aimed = false;
	}

	/// <summary>
	/// Clears the aim state, destroys any notched arrow and unregisters the handler that
	/// OnActivated registered.
	/// </summary>
	public override void OnDeactivated()
	{
		base.OnDeactivated();

		aiming = false;
		aimed = false;
		RemoveArrow();

		Inventory.instance.activeItemContainer.onUpdateContainer.Unregister(OnUpdateInventoryActiveItems);

	}
	
	public override void OnActivationAnimationComplete()
	{
		base.OnActivationAnimationComplete();
		
		NotchArrow();
	}
	
	/// <summary>
	/// With nothing notched, this only records the press; DoneAnimatingArrow replays it once an
	/// arrow is ready.
	/// </summary>
	public override void OnAction1Down()
	{
		_action1Down = true;
		
		if(_notched)
		{
			AimBow();
		}

		// AimBow has just set aiming when notched, so in practice this draws whenever an arrow is
		// notched.
		if(aiming && _notched)
		{
			DrawBow();
		}
	}
	
	public override void OnAction1Up()
	{
		_action1Down = false;

		// Firing needs the aim pose reached, an active draw and a notched arrow; a new arrow is
		// requested straight after the shot.
		if(aimed && _drawing && _notched)
		{		
			ReleaseArrow();
			NotchArrow();
		}

		if(!_action2Down)
		{
			StopAimingBow();
			StopDrawingBow();
		}
	}

	public override void OnAction2Down()
	{
		_action2Down = true;
		AimBow();
	}

	/// <summary>
	/// Releasing the secondary cancels aim and draw even while the primary is held.
	/// </summary>
	public override void OnAction2Up()
	{
		_action2Down = false;

		StopAimingBow();
		StopDrawingBow();
	}
	
	/// <summary>
	/// Re-notches on every change to the active container, so the arrow follows the current arrow
	/// item; with no arrow item left, the arrow is only removed.
	/// </summary>
	public void OnUpdateInventoryActiveItems()
	{
		NotchArrow();
	}

	public void OnBowAimed()
	{
		aimed = true;
	}

	/// <summary>
	/// Collects extra hit components into arrowHitMessageAddition, which ReleaseArrow merges into
	/// each arrow.
	/// </summary>
	public override void ModifyHitMessages(IEnumerable<HitMessageComponent> components)
	{

		arrowHitMessageAddition.AddRange(components);
	}
	
	
	public override string description
	{
		get
		{
			string desc = "\n" + arrowHitMultiplier + " DamageMultiplier";
			desc += "\n" + drawSpeed + " DrawSpeed";
			desc += "\n" + baseArrowSpeed/100.0f + " ArrowSpeed";
			return desc;
		}
	}

	public override void Start()
	{
		base.Start();
		anim = GetComponent<Animator>();
		drawBowAnimID = Animator.StringToHash("DrawBow");
		

		_baseNotchPoint = transform.InverseTransformPoint(arrowNotchPoint.position);
		_baseRestPoint = transform.InverseTransformPoint(arrowRestPoint.position);

	}

	private void AimBow()
	{
		aiming = true;
		
		// OnBowAimed runs when the move completes and sets aimed.
		_handGhettoAnimator.Move(aimingPosition,aimSpeed,OnBowAimed);
		_handGhettoAnimator.Rotate(aimingRotation,aimSpeed);
	}

	private void StopAimingBow()
	{
		aiming = false;
		// Replacing the move calls a pending OnBowAimed at once, so aimed is cleared after it.
		_handGhettoAnimator.Move(handheldItem.localHandPosition,aimSpeed);
		_handGhettoAnimator.Rotate(handheldItem.localHandRotation,aimSpeed);
		aimed = false;
	}

	/// <summary>
	/// Marks the draw as started, records its start time and sets the DrawBow animator flag.
	/// </summary>
	private void DrawBow()
	{
		PlayAudio(stringDrawSound);
		if(!aiming)
		{
			return;
		}

		_drawing = true;

		drawStartTime = Time.time;

		anim.SetBool(drawBowAnimID,true);
		// anim.speed scales the whole animator, so drawSpeed 2 plays the draw twice as fast.
		anim.speed = drawSpeed;
	}

	/// <summary>
	/// Destroys any current arrow, then spawns a new one from the arrow item's prefab, parents it
	/// to the bow and starts the notch animation; _notched stays false until that animation ends.
	/// </summary>
	private void NotchArrow()
	{
		RemoveArrow();

		GameObject arrowPrefab;
		
		if(GetArrowPrefab(out arrowPrefab))
		{
			GameObject arrowGameObject = Instantiate(arrowPrefab) as GameObject;
			
			_arrowTransform = arrowGameObject.transform;
			_arrowTransform.parent = transform;
				
			_arrowScript = _arrowTransform.GetComponent<Arrow>();
			
			AnimateArrowToBow();
		}
	}

	private void RemoveArrow()
	{
		if(_arrowTransform)
		{
			Destroy(_arrowTransform.gameObject);
			_arrowTransform = null;

			_notched = false;
		}
	}

	private void AnimateArrowToBow()
	{
		GhettoAnimator ghetto = _arrowTransform.gameObject.AddComponent<GhettoAnimator>();
		
		_arrowTransform.localPosition = arrowQuiverLocation;
		// The arrow starts rotated -90 degrees on X and turns toward the string direction over
		// half a second.
		_arrowTransform.localEulerAngles = new Vector3(-90,0,0);
		
		Vector3 direction = (_baseRestPoint - _baseNotchPoint).normalized;
		
		Quaternion rotation = Quaternion.LookRotation(direction,transform.up);
		
		// The arrow is placed halfLength from the notch toward the rest point; for example,
		// halfLength 0.4 puts it 0.4 units along that direction.
		Vector3 position = _baseNotchPoint + direction * _arrowScript.halfLength;
		
		ghetto.Move(position,.5f,DoneAnimatingArrow);
		ghetto.Rotate(rotation.eulerAngles,.5f);
	}
	
	/// <summary>
	/// Marks the arrow as notched, replays a primary press that is still held so aiming and drawing
	/// resume, and starts pinning the arrow to the moving notch.
	/// </summary>
	private void DoneAnimatingArrow()
	{
		_notched = true;
		
		if(_action1Down)
		{
			OnAction1Down();
		}

		StartCoroutine("PositionArrow");	
	}

	private void ReleaseArrow()
	{
		StopDrawingBow();
		
		PlayAudio(stringReleaseSound);
		
		// Without an arrow item or a spawned arrow, only the release sound plays and nothing is
		// fired.
		if(!_arrowItem || !_arrowTransform)
		{
			return;
		}
		
		// Child effects of the inventory arrow item are moved onto the fired arrow.
		Effect.TransferChildEffectsWithoutApply<Effect>(_arrowItem.transform, _arrowTransform);

		if(effectTransferChance > 0 && Random.value <= effectTransferChance)
		{
			Effect.TransferChildEffectsWithoutApply<Effect>(transform, _arrowTransform);
		}

		Inventory.instance.RemoveItem(_arrowItem,1);
		
		// The arrow is detached so it flies on its own with the Rigidbody added next.
		_arrowTransform.parent = null;
		
		Rigidbody rigid = _arrowTransform.gameObject.AddComponent<Rigidbody>();

		// Draw time is clamped to 0..1 seconds: a 0.25 s draw with baseArrowSpeed 100 gives force
		// 25, and any draw over one second gives 100. The same factor scales hit power below.
		float drawTimeMod = Mathf.Clamp01(Time.time - drawStartTime);

		float arrowSpeed = drawTimeMod * baseArrowSpeed;
		
		rigid.AddForce(_arrowTransform.forward * arrowSpeed);

		AIHearing.MakeSound(transform,loudness);
		
		// The addition is merged before ScalePowers runs.
		_arrowScript.hitMessage += arrowHitMessageAddition;
		
		_arrowScript.hitMessage.ScalePowers(arrowHitMultiplier * drawTimeMod);
		
		_arrowScript.hitMessage.RandomizeAndCrit(Player.unitStats.GetStat(UnitStat.CritChance),Player.unitStats.GetStat(UnitStat.CritMultiplier));
		
		_arrowScript.hitMessage.transform = Player.instance.transform;
		
		_arrowScript.OnShoot();
		
		Player.instance.cameraAnimator.SetTrigger("SmallKickback");
		
		// After this the bow no longer tracks the fired arrow; stopping the coroutine keeps it
		// from moving the arrow again.
		_arrowItem = null;
		_arrowTransform = null;
		_notched = false;

		StopCoroutine("PositionArrow");
	}

	private void StopDrawingBow()
	{
		StopAudio(stringDrawSound);

		_drawing = false;

		anim.SetBool(drawBowAnimID,false);

	}

	/// <summary>
	/// Fetches the Arrow-tagged item from the active container and returns the prefab from its
	/// PrefabReference, logging an error if that reference is missing. On any failure, _arrowItem
	/// is reset to null and the method returns false.
	/// </summary>
	private bool GetArrowPrefab(out GameObject prefab)
	{
		_arrowItem = Inventory.instance.GetActiveItemContainer().GetItemWithTag(ItemTag.Arrow);

		if(_arrowItem)
		{
			PrefabReference referenceScript = _arrowItem.GetComponent<PrefabReference>();
		
			if(referenceScript)
			{
				GameObject arrow = referenceScript.prefab;
				
				if(arrow)
				{
					prefab = arrow;
					return true;
				}
				else
				{
					Debug.LogError(_arrowItem.name + " has arrow tag, but attached prefab reference is null");
				}
			}
			else
			{
				Debug.LogError(_arrowItem.name + " has arrow tag, but no prefab reference script referencing an arrow prefab");
			}
		}
		
		_arrowItem = null;
		prefab = null;
		return false;
	}
	
	/// <summary>
	/// Each frame, places the arrow between the notch and rest points so it follows the string
	/// animation; the loop ends once the arrow is released or destroyed.
	/// </summary>
	private IEnumerator PositionArrow()
	{	
		while(_arrowTransform)
		{
			Vector3 direction, pos;
			SetToNotchedArrowPosition(out pos, out direction);
			_arrowTransform.rotation = Quaternion.LookRotation(direction,transform.up);
			_arrowTransform.position = pos;
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// World-space form of the placement used in AnimateArrowToBow.
	/// </summary>
	private void SetToNotchedArrowPosition(out Vector3 pos, out Vector3 direction)
	{
		direction = arrowRestPoint.position - arrowNotchPoint.position;
		direction.Normalize();
		pos = arrowNotchPoint.position + direction * _arrowScript.halfLength;
	}

	/// <summary>
	/// The bow has one AudioSource, so playing one clip cuts off the other.
	/// </summary>
	private void PlayAudio(AudioClip clip)
	{
		audio.Stop();
		
		audio.clip = clip;
		
		audio.Play();
	}

	private void StopAudio()
	{
		audio.Stop();
	}

	/// <summary>
	/// Stops only when clip is the current one, so calling StopDrawingBow again after a shot leaves
	/// the release sound playing.
	/// </summary>
	private void StopAudio(AudioClip clip)
	{
		if(audio.clip == clip)
		{
			StopAudio();
		}
	}
}
