using UnityEngine;
using System.Collections;

/// <summary>
/// This is a simple movement script that handles rotation toward point and moving toward point. 
/// It is used by the MoveTowards node to allow AI Behavior. 
/// </summary>
public class AIMovement : MonoBehaviour
{
	public AudioClip footstepSound;
	public float footstepSpeed = 0.5f;
	
	private CharacterController _characterController;
	public Animator animator;
	
	public MovementType moveType;
	public float turnSpeed = 15;
	public float jumpSpeed = 20;
	
	public float reach = 1;
	
	private Vector3 _targetPos;
	private Vector3 _lookPos;
	
	
	private System.Action _callback;
	
	private bool _moving;
	
    private Vector3 _lastTargetVirtualPos;
    public Vector3 _velocityMod = Vector3.zero;
	
	private float _moveSpeed = 3;
	private float walkSpeed = 1.5f;
	public float initialMoveSpeed = 6; //sometimes we may want to have the MoveSpeed parameter of the animator tree
	private Vector3 _moveVector = Vector3.zero;
	private Vector3 _gravity = new Vector3(0, 9.8f, 0);
	
	//allow AI to move to a position and then stop. used in MoveTowards node of BehaviorTree
	public void MoveTo( Vector3 position)
	{
        // The target is kept in virtual coordinates so OnWorldShift can recompute its world
        // position.
        _lastTargetVirtualPos = position;
		_callback = null;
		position = VirtualPosition.VirtualToWorld(position);
		
		_targetPos = position;
		_lookPos = _targetPos;
		// The animator speed is set only when movement starts; repeated MoveTo calls while moving
		// leave it as is.
		if(!_moving) 
		{
			if(animator)
			{
				if(moveType == MovementType.Run)
					animator.SetFloat("Speed", moveSpeed);
				else
					animator.SetFloat("Speed", walkSpeed);
			}
		}
		_moving = true;
	}
	
	//moving with a callback to be called when the AI arrives
	public void MoveTo(Vector3 position, System.Action callback)
	{
		// The one-argument MoveTo clears any earlier callback, so this one is set after it.
		MoveTo(position);
		_callback = callback;
	}
	
	public void TurnTowards(Vector3 position)
	{
		// Turning in place ends any movement in progress.
		_lookPos = position;
		if(_moving)
			StopMoving();
	}
	
	public void StopMoving()
	{
		_moving = false;
		if(animator)
		{
			animator.SetFloat("Speed", 0);
		}
		// Vector3.zero stands for no target.
		_targetPos = Vector3.zero;
	}
	
	
	void Start () {
		animator = transform.GetComponentInChildrenRecursively<Animator>();
		// Set before _moving is true, so the setter does not touch the animator yet.
		moveSpeed = initialMoveSpeed;
		_characterController = GetComponent<CharacterController>();
		if(_characterController == null)
		{
			// Without a controller the component disables itself, so Update never tries to move.
			enabled = false;
			Debug.LogError(name + " needs character controller", this);
		}
		StartCoroutine(FootstepCoroutine());
        // Unsubscribed in OnDestroy.
        VirtualPosition.instance.postRepositionEvent += OnWorldShift;
	}
	
	void Update () {
		MoveCoroutine();
		TurnCoroutine();
	}

    void OnDestroy()
    {
        VirtualPosition.instance.postRepositionEvent -= OnWorldShift;
    }

	void MoveCoroutine () 
	{
		if(_moving && _characterController.enabled)
		{
			if(!IsTargetInRange())
			{
				float movementSpeed;
				if(moveType == MovementType.Walk) 
				{
					movementSpeed = walkSpeed;
				}
				else if(moveType == MovementType.Run)
				{
					movementSpeed = moveSpeed;
				} else 
				{
					movementSpeed = moveSpeed;
				}
                // Movement follows the facing direction, not the target; turning steers it.
                // Gravity is a constant 9.8 units per second downward, so a run at 6 moves 6
                // forward and 9.8 down each second.
                _moveVector = transform.forward * movementSpeed - _gravity;
				_characterController.Move(_moveVector * Time.deltaTime);
			}
			else
			{
				StopMoving();
				if(_callback != null)
					_callback();
			}
		}
	}
	
	void TurnCoroutine()
	{
		// Zero means nothing to face, so a look point exactly at the world origin is ignored.
		if(_lookPos != Vector3.zero)
		{
            DeltaTurn(_lookPos);
		}
	}
	
	void DeltaTurn(Vector3 targetPosition)
	{
		//I could use a look rotation function but it causes unwanted rotational changes sometimes
		Vector3 targetDirection = targetPosition - transform.position;
		Vector3 newRotation = Quaternion.LookRotation(targetDirection).eulerAngles;
		//this is a hack but I have faith in it
		newRotation.x = 0;
		newRotation.z = 0;
        // At turnSpeed 15 and 60 frames per second, each frame closes about a quarter of the
        // remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(newRotation), Time.deltaTime * turnSpeed);
	}
	
	bool IsTargetInRange()
	{
		// Height is ignored; only the XZ distance counts.
		if(transform.TargetWithinXZRadius(_targetPos, reach))
			return true;
		return false;
	}
	
	//based on the changed vector, move the target position and have it perform the whole moving coroutine calculation.
	void OnWorldShift()
	{
        // Only a move target is shifted; a look point from TurnTowards is left unchanged.
        if (_moving)
        {
            Vector3 newTarget = VirtualPosition.VirtualToWorld(_lastTargetVirtualPos);
            _targetPos = newTarget;
            _lookPos = newTarget;

        }
	}
	
	IEnumerator FootstepCoroutine()
	{
		Vector3 lastPos = transform.position;
		// With no clip the coroutine ends at once.
		if(footstepSound)
		{
			while (true)
			{
				// A step sounds only if the creature moved more than 1 unit since the last check,
				// footstepSpeed seconds ago.
				if((transform.position - lastPos).sqrMagnitude > 1f)
					audio.PlayOneShot(footstepSound);
				lastPos = transform.position;
				yield return new WaitForSeconds(footstepSpeed);
			}
		}
	}
	
	public float moveSpeed
	{
		get
		{
			return _moveSpeed;
		}
		set
		{
			// A zero speed is logged but still applied.
			if(value == 0)
				print(name + "speed is zero");
			// The animator is only updated while moving; otherwise the new speed shows on the next
			// MoveTo.
			if(_moving)
				animator.SetFloat("Speed", value);
			_moveSpeed = value;
		}
	}
	
	public bool isMoving
	{
		get
		{
			return _moving;
		}
	}

    public void Disable()
    {

    }
}
