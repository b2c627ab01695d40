/*
 * Base behaviour for an item model held in the player's main hand or offhand. On activation the
 * hand is set to a start pose and animated to the item's hand position, and only when that move
 * completes are fire inputs registered; deactivation and destruction unregister them. Only
 * main-hand models take input, and analog fire axes are turned into the same down and up calls as
 * the buttons, which subclasses override to act.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HandheldModel : MonoBehaviour, IDescription
{
	[HideInInspector]
	public Item item;
	public HandType handType;
	public HandheldItem handheldItem;

	public Vector3 onActivatePosition = new Vector3(0, -1, 0);
	public Vector3 onActivateRotation = new Vector3(90,0,0);
	
	/// <summary>
	/// Shared with subclasses, which also move the hand with it; assigned in Start according to the
	/// hand type.
	/// </summary>
	protected GhettoAnimator _handGhettoAnimator;
	/// <summary>
	/// Duration passed to the animator for both the move and the rotation.
	/// </summary>
	private float activationSpeed = 0.5f;
	/// <summary>
	/// Previous axis values, used to detect when a trigger leaves or returns to zero.
	/// </summary>
	private float _fire1AxisLastVal;
	private float _fire2AxisLastVal;
	
	public virtual void OnActivated()
	{
		PlayActivationAnimation();
	}
	
	public virtual void OnDeactivated()
	{
		UnregisterInputs();
		_handGhettoAnimator.Stop();
	}
	
	public virtual void OnAction1Down()
	{
	}

	public virtual void OnAction1Up()
	{
	}

	public virtual void OnAction2Down()
	{
	}
	
	public virtual void OnAction2Up()
	{
	}
	
	public virtual void PlayActivationAnimation()
	{
        if (handType == HandType.MainHand)
        {
            // The start pose is set directly; the animator then moves from it to the item's hand
            // pose.
            Player.SetHandPosition(onActivatePosition);
            Player.SetHandRotation(onActivateRotation);
        }
        else
        {
            Player.SetOffhandPosition(onActivatePosition);
            Player.SetOffhandRotation(onActivateRotation);
        }

        // The completion callback is on the move only; it registers the inputs, so no action fires
        // during the animation.
        _handGhettoAnimator.Move(handheldItem.localHandPosition, activationSpeed, OnActivationAnimationComplete);
        _handGhettoAnimator.Rotate(handheldItem.localHandRotation, activationSpeed);
	}
	
	public virtual void OnActivationAnimationComplete()
	{
		RegisterInputs();
	}

	public virtual void RegisterInputs()
	{
		// Offhand models register nothing, so fire inputs never reach their action methods.
		if (handType == HandType.MainHand) {
			InputMaster.Register(InputActionType.Fire1, KeyPressType.Down, OnAction1Down);
			InputMaster.Register(InputActionType.Fire1, KeyPressType.Up, OnAction1Up);
			InputMaster.Register(InputActionType.Fire2, KeyPressType.Down, OnAction2Down);
			InputMaster.Register(InputActionType.Fire2, KeyPressType.Up, OnAction2Up);
			InputMaster.Register(InputActionType.Fire1Axis, KeyPressType.Axis, OnFire1Axis);
			InputMaster.Register(InputActionType.Fire2Axis, KeyPressType.Axis, OnFire2Axis);
		}
	}
	
	public virtual void UnregisterInputs()
	{
		if (handType == HandType.MainHand) {
			InputMaster.Unregister(InputActionType.Fire1, KeyPressType.Down, OnAction1Down);
			InputMaster.Unregister(InputActionType.Fire1, KeyPressType.Up, OnAction1Up);
			InputMaster.Unregister(InputActionType.Fire2, KeyPressType.Down, OnAction2Down);
			InputMaster.Unregister(InputActionType.Fire2, KeyPressType.Up, OnAction2Up);
			InputMaster.Unregister(InputActionType.Fire1Axis, KeyPressType.Axis, OnFire1Axis);
			InputMaster.Unregister(InputActionType.Fire2Axis, KeyPressType.Axis, OnFire2Axis);
		}
	}
	
	public virtual void ModifyHitMessages(IEnumerable<HitMessageComponent> components)
	{
	}
	
	public virtual void Start()
	{
		if (handType == HandType.MainHand) {
			_handGhettoAnimator = Player.GetHandGhettoAnimator();
            // A zero local hand position is treated as unset and replaced by the player's default
            // for that hand.
            if (handheldItem.localHandPosition == Vector3.zero)
            {
                handheldItem.localHandPosition = Player.instance.defaultHandPosition;
            }
		}
		else {
			_handGhettoAnimator = Player.GetOffhandGhettoAnimator();
            if (handheldItem.localHandPosition == Vector3.zero)
            {
                handheldItem.localHandPosition = Player.instance.defaultOffhandPosition;
            }
		}
	}
	
	public virtual void OnDestroy()
	{
		// Unregistering here as well removes the input registrations of a destroyed model.
		UnregisterInputs();
	}
	
	private void OnFire1Axis(float axisVal)
	{
		// Turns the analog axis into edges: going 0 to 0.4 calls OnAction1Down, 0.4 to 0.8 calls
		// nothing, and 0.8 back to 0 calls OnAction1Up.
		if (axisVal > 0 && _fire1AxisLastVal == 0) {
			OnAction1Down();
		}
		else if (axisVal == 0 && _fire1AxisLastVal > 0) { 
			OnAction1Up();
		}
		_fire1AxisLastVal = axisVal;
	}
	
	/// <summary>
	/// Same edge detection for the second fire axis.
	/// </summary>
	private void OnFire2Axis(float axisVal)
	{
		if (axisVal > 0 && _fire2AxisLastVal == 0) {
			OnAction2Down();
		}
		else if (axisVal == 0 && _fire2AxisLastVal > 0) { 
			OnAction2Up();
		}
		_fire2AxisLastVal = axisVal;
	}
	
	#region IDescription implementation

	public virtual string description { get { return string.Empty; } }
	Transform IDescription.transform { get { return this.transform; } }
	
	#endregion
}
