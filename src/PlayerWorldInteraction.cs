/*
 * Casts a ray from the main camera every frame to find what the player is aiming at, and drives
 * targeting and interaction messages from the result. Hits within targetDistance update the
 * game-unit target. Only hits within reach become the interactable target, which receives
 * OnTarget, OnTargetExit and the interact messages. The hovered transform is kept across frames so
 * that enter and exit messages fire once each, and every interact press is paired with one release
 * message even if the aim has moved away. The static instance is set in Awake for other callers.
 */
using UnityEngine;

public class PlayerWorldInteraction : MonoBehaviour
{	
	public static PlayerWorldInteraction instance;
	
	/// <summary>
	/// Maximum hit distance for interaction; a reach above targetDistance acts as targetDistance,
	/// because the ray stops there.
	/// </summary>
	public float reach;	
	
	/// <summary>
	/// Ray length; hits beyond reach but within this distance still update the game-unit target.
	/// </summary>
	public float targetDistance;
	
	private Transform _mainCameraTransform;
	
	private Transform _lastHoveredTransform = null;	
	
	private Transform _lastInteracted = null;
	
	private Transform _lastTargetTransform = null;
	
	private GameUnit _cachedTargetGameUnit;
	
	/// <summary>
	/// Raised by NotifyOfLongInteraction, which WorldInteractable calls when its unequipHandhelds
	/// flag is set.
	/// </summary>
	public static event System.Action longInteractEvent;
	
	void Awake()
	{
		instance = this;	
	}
	
	void Start ()
	{
		// Cached once in Start, so a later change of the main camera is not picked up.
		_mainCameraTransform = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{		
		int layerMask = LayerMaskMaster.GetMask(LayerMaskType.Interactable);
		
		Transform targetTransform = null;
		RaycastHit mouseHit = new RaycastHit();
		float mouseHitDist = 0f;
		if(Physics.Raycast(_mainCameraTransform.position, _mainCameraTransform.forward,
					   out mouseHit, targetDistance, layerMask))
		{	
			mouseHitDist = mouseHit.distance;
			
			// Example: with reach 3 and a hit at 5, targetTransform stays null, so the old hover
			// gets OnTargetExit below while the game-unit targeting still runs.
			if(mouseHitDist <= reach)
			{
				targetTransform = mouseHit.collider.transform;
			}
			
			if(targetTransform != _lastHoveredTransform && _lastHoveredTransform) //had new transform, deselct old
			{
				_lastHoveredTransform.SendMessage("OnTargetExit", SendMessageOptions.DontRequireReceiver);
				_lastHoveredTransform = null;
			}
			
			if(_lastTargetTransform != mouseHit.transform) //first time we've had this trasform targeted
			{
				PlayerTargetable targetable = mouseHit.transform.GetComponent<PlayerTargetable>();
				if(targetable)
				{
					PlayerTarget.target = targetable.gameUnit;
					_cachedTargetGameUnit = targetable.gameUnit;
				}
				else
				{
					_cachedTargetGameUnit = null;	
				}
			}
			else if(_cachedTargetGameUnit)
			{
				// The same object as before and it carries a game unit, so the target is kept
				// alive instead of being reassigned.
				PlayerTarget.KeepTarget();	
			}
		}
		else
		{
			NothingInReachHandler();
		}
		
		// Runs before _lastHoveredTransform is updated, so OnTarget is sent only on the first
		// frame over a new target.
		SendInteractionMessages(targetTransform);
		
		if(targetTransform)
		{
			_lastHoveredTransform = targetTransform;
		}
	}	
	
	public static void NotifyOfLongInteraction()
	{
		if(longInteractEvent != null)
		{
			longInteractEvent();	
		}
	}
	
	/// <summary>
	/// Press and release are handled only while input is not muted; a release with no target in
	/// reach still reaches _lastInteracted through the else branch.
	/// </summary>
	void SendInteractionMessages(Transform targetTransform)
	{
		if(targetTransform) //interactible target
		{
			if(!InputMaster.allMuted) //can interact
			{
				if(Input.GetButtonDown("Interact")) //interact down event
				{
					targetTransform.SendMessage("OnInteract", SendMessageOptions.DontRequireReceiver);
					_lastInteracted = targetTransform;
				}
				if(Input.GetButtonUp("Interact")) //interact up event
				{
					if(targetTransform == _lastInteracted) //send up over event only if still over target
					{
						targetTransform.SendMessage("OnInteractUpOver", SendMessageOptions.DontRequireReceiver);
					}
					if(_lastInteracted) //send up event to last interacted, whether over target or not
					{
						_lastInteracted.SendMessage("OnInteractUp", SendMessageOptions.DontRequireReceiver);
						_lastInteracted = null;
					}
				}
			}
			if(_lastHoveredTransform != targetTransform) //never gets called twice in a row
			{
				targetTransform.SendMessage("OnTarget", SendMessageOptions.DontRequireReceiver);
			}
		}
		else //no interactible target
		{			
			if(Input.GetButtonUp("Interact") && _lastInteracted) //but there is an interaction continuing
			{
				_lastInteracted.SendMessage("OnInteractUp", SendMessageOptions.DontRequireReceiver);
				_lastInteracted = null;
			}
		}
	}
	
	public void OnInteractButtonDown()
	{
		print("interact button down");
	}
	
	public void OnInteractButtonUp()
	{
		print("interact button up");
	}
	
	
	/// <summary>
	/// Clears hover and target state when the ray hits nothing, and sends OnTargetExit to the old
	/// hover first.
	/// </summary>
	void NothingInReachHandler()
	{ 
		if(_lastHoveredTransform)
		{
			_lastHoveredTransform.SendMessage("OnTargetExit", SendMessageOptions.DontRequireReceiver);
			_lastHoveredTransform = null;
		}
		_lastTargetTransform = null;
		_cachedTargetGameUnit = null;
	}
}
