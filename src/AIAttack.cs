using UnityEngine;
using System.Collections;

/// <summary>
/// This is the base class for Enemy attacks. It handles the animation triggers and core information about attack duration etc. 
/// </summary>
[RequireComponent(typeof(UnitStats))]
[RequireComponent(typeof(AITarget))]
public abstract class AIAttack : MonoBehaviour
{
	public Animator anim;
	public string attackAnimationTrigger = "Attack1";
	public float attackDuration = 1.0f;
	public float attackVariance = 0.2f;
	public AudioClip attackSound;
	
	protected AITarget _aiTarget;

	private bool _isAttacking;
	protected UnitStats _unitStats;
	private float _variedAttackDuration; //offset by random float to cause varied attack times		
	
	protected Transform target
	{
		get
		{
			return _aiTarget.target;
		}
	}
	
	public bool isAttacking
	{
		get
		{
			return _isAttacking;
		}
	}

	public virtual void Attack()
	{
		// Restarts the end timer; a string name is used here and below because StopCoroutine by
		// name only stops coroutines started by name.
		StopCoroutine("EndAttackWaiter");
		OnAttack();
		// The end timer only runs when there is a trigger and a target; the attack lasts until it ends.
		_isAttacking = attackAnimationTrigger != string.Empty && target;
		if(_isAttacking)
		{			
			if(attackAnimationTrigger != string.Empty)
				anim.SetTrigger(attackAnimationTrigger);
			StartCoroutine("EndAttackWaiter");
		}
		if(audio)
			audio.PlayIfFree(attackSound);
        // A new duration is drawn after every attack; with defaults it falls between 0.8 and 1.2
        // seconds.
        SetNextAttackDuration();
	}

	protected abstract void OnAttack();

	protected virtual void Start ()
	{
		anim = GetComponentInChildren<Animator>();
		_aiTarget = GetComponent<AITarget>();
		_unitStats = GetComponent<UnitStats>();
        // Drawn at Start as well so the very first attack is also varied.
        SetNextAttackDuration();
    }

	protected virtual void OnDestroy()
	{
	}

	protected virtual void OnAttackEnd()
	{
	}

	IEnumerator EndAttackWaiter()
	{
		float startTime = Time.time;
		// The duration is read every frame, so this wait uses the value drawn at the end of
		// Attack, after the coroutine began.
		while(Time.time < startTime + variedAttackDuraiton)
		{
			yield return null;
		}
		OnAttackEnd();
		_isAttacking = false;
	}

    void SetNextAttackDuration()
    {
        _variedAttackDuration = attackDuration + Random.Range(-attackVariance, attackVariance);
    }

    public float variedAttackDuraiton { get { return _variedAttackDuration; } }
}
