using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class holds the target for ai scripts. Ai Vision sets it and the Attack Behaviors get it from here. 
/// It allows seperation between vision,ai,and the target, so that the Target can be set from external telegram messages as well.
/// </summary>
public class AITarget : MonoBehaviour, IDisableable
{
	/// <summary>
	/// Static registry used by AnyHaveTarget; entries are added in Start and removed in OnDestroy.
	/// </summary>
	public static List<AITarget> aiTargetScripts = new List<AITarget>();
	
	private Transform _target;
	public float targetExpirationTime = 5;
	private float _lastDetectionTime;
    public AudioClip gainTargetSound;
    public float targetRelayDistance; //aggression. not recommended for small creatures because it creates confusion.

	
	private bool _isDisabled;

	public event System.Action<Transform> targetSetEvent;
	public static event System.Action anyTargetUpdated;

	public void ReportSighting(AIObjectSighting sighting)
	{
		if(!_isDisabled)
		{
			target = sighting.visible.transform;
		}
	}
	
	//allows external behaviors to check if they should leave a target after all have lost it
	public static bool AnyHaveTarget(Transform t)
	{
		foreach(AITarget ai in aiTargetScripts)
		{
			if(ai.target == t)
				return true;
		}
		return false;
	}
    void Update()
    {
        // The target expires targetExpirationTime seconds after the last non-null set; setting the
        // same target again refreshes the timer.
        if (target && Time.time > _lastDetectionTime + targetExpirationTime)
            target = null;
    }
	void Start()
	{
		aiTargetScripts.Add(this);
		GameUnit unit = GetComponent<GameUnit>();
		if(unit)
			unit.deathEvent += OnDeath;
	}
	void OnDestroy()
	{
		if(aiTargetScripts != null)
			aiTargetScripts.Remove(this);
	}
	
	private void RelayTarget(Transform t)
	{
		if(targetRelayDistance <= 0)
			return;
		// The player's colliders are excluded from the search.
		Collider[] colliders = Physics.OverlapSphere(transform.position, targetRelayDistance, LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer));
		foreach(Collider c in colliders)
		{
            AITarget targetScript = c.GetComponentInAncestors<AITarget>();

            //only relay to targets who also have a relay distance. this prevents small monsters from saving each other and confusing the player
            if (targetScript && targetScript.targetRelayDistance > 0)
                targetScript.target = t;
		}
	}
	
	private void OnDeath()
	{
		// Disabling only blocks ReportSighting; direct sets of target still work.
		disabled = true;
	}
	
	public Transform target
	{
		get
        {
			return _target;
        }
		set
		{
            if (value != null)
            {
                // Sound, event and relay happen only on change; the timer refreshes on every
                // non-null set.
                if (_target != value)
                {
                    _target = value;
                    if (audio)
                        audio.PlayOneShot(gainTargetSound);
                    //useful for animals that only defend when in the target's view and get companions nearby surprised
                    if (targetSetEvent != null)
						targetSetEvent(_target);
                    RelayTarget(value);
                }
                _lastDetectionTime = Time.time;
            }
            else
            {
                // Clearing leaves the detection time as it was.
                _target = value;
            }


			// Fires on every set, including null and unchanged targets.
			if(anyTargetUpdated != null)
				anyTargetUpdated();
		}
	}
	
	//Could also just check if target is not null
	public bool hasTarget
	{
		get
		{
			if(target != null)
				return true;
			return false;
		}
	}
	
	public bool disabled
	{
		get
		{
			return _isDisabled;
		}
		set
		{
			_isDisabled = value;
		}
	}
}
