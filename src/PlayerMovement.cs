using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton used for controlling player movement.
/// </summary>
public class PlayerMovement : MonoBehaviour {

    /// <summary>
    /// Triggered when the sprint state changes.
    /// </summary>
    public event System.Action<bool> sprintStateChangedEvent;

    /// <summary>
    /// Triggered when the crouch statechanges.
    /// </summary>
    public event System.Action<bool> crouchStateChangedEvent;

    /// <summary>
    /// Triggered when the grounded state changes.
    /// </summary>
    public event System.Action<bool> groundedStateChangedEvent;

    public PlayerFootsteps footsteps;
    public GhettoAnimator crouchCamAnim;

    public float crouchHeightOffset = 0.3f;
    public float crouchTransitionTime = 0.2f;
    public float stepSoundReduction = 10.0f;
    public float sneakStepFrequency = 0.8f;
    public float walkStepFrequency = 0.6f;
    public float SneakSpeedReductionPercent = 0.6f;
    public float sprintBonus = 3.0f;
    public float sprintConcealment = -0.5f;
    public float sneakConcealment = 5.0f;
    public float sneakCamo = 1.0f;
    public float sprintStaminaConsumptionRate = 5.0f;
    public float sneakStaminaConsumptionRate = 1.0f;
    public AudioClip dodgeSound;
    public float dodgePower = 6.0f;
    public float dodgeInvulnerableTime = 0.1f;
    public float dodgeStaminaConsumption = 30.0f;
    
    private bool _isCrouching = false;
    private bool _sprinting = false;
    private bool _sprintEnabled = true;
    public CharacterMotor motor;
    private CharacterMotorMovement _characterMovement;
    private AIVisible _aiVisible;
    private float _speedLastFrame;
    private Vector3 crouchCamOriginalPos;
    private float _sneakForwardReduction;
    private float _sneakSidewaysReduction;
    private float _sneakBackwardsReduction;
    private bool _lastGroundedVal = true;
    private Transform _floorTransform = null;
    private float _speedReductionFromWeight;
    private InvulnerabilityHitMessageFilter _dodgeHitMessageFilter;
    private float _appliedSprintBonus;

    // acts as the singleton
    public static PlayerMovement instance;

    /// <summary>
    /// Static helpers act on the single instance. They throw if no PlayerMovement has run Awake.
    /// </summary>
    public static void ModifySpeed(float amount)
    {
        instance._characterMovement.maxForwardSpeed += amount;
        instance._characterMovement.maxSidewaysSpeed += amount;
        instance._characterMovement.maxBackwardsSpeed += amount;
    }

    public static void ModifySpeed(float forwards, float sideways, float backwards, float sprint)
    {
        // The sprint amount is added to forward speed only.
        instance._characterMovement.maxForwardSpeed += forwards + sprint;
        instance._characterMovement.maxSidewaysSpeed += sideways;
        instance._characterMovement.maxBackwardsSpeed += backwards;
    }

    // Use this for initialization
	void Awake () {
        instance = this;
        motor = GetComponent<CharacterMotor>();
        _characterMovement = motor.movement;
        _aiVisible = GetComponent<AIVisible>();
	}

    // Use this for initialization
    void Start()
    {
        // register control
        InputMaster.Register(InputActionType.Crouch, KeyPressType.Down, OnCrouchDown);
        InputMaster.Register(InputActionType.Sprint, ToggleSprint);
        InputMaster.Register(InputActionType.Jump, OnDodgeDown);
        // Only three of these registrations are unregistered in OnDestroy. The Vertical axis
        // handler and the stat subscriptions stay registered.
        InputMaster.Register(InputActionType.Vertical, KeyPressType.Axis, OnBackwardsPressed);

        Player.unitStats.zeroCombatStaminaEvent += OnZeroCombatStamina;

        crouchCamOriginalPos = crouchCamAnim.transform.localPosition;
        Player.unitStats.GetOnChangeObserver(UnitStat.Weight).Register(OnWeightChange);
        OnWeightChange(Player.unitStats.GetStat(UnitStat.Weight));
    }
    
    // Update is called once per frame
    void Update () {
        // Read at the start of Update, so speed reflects the motor's velocity from before this
        // frame's movement.
        _speedLastFrame = velocity.magnitude;

        // grounded change updates
        bool grounded = motor.grounded;
        if(grounded != _lastGroundedVal)
        {
            if(groundedStateChangedEvent != null)
            {
                groundedStateChangedEvent(grounded);
            }
            _lastGroundedVal = grounded;
        }

        // consume combat stamina if crouching
        if (isCrouching)
        {
            // Moving while crouched drains combat stamina. Standing still while crouched only
            // blocks its regen.
            if(speed > 0.0f)
            {
                Player.combatStaminaController.UsePartialStamina(Time.deltaTime * sneakStaminaConsumptionRate);
            }
            else
            {
                Player.combatStaminaController.BlockRegen();
            }
        }

        if(grounded)
        {
            // detect floor object
            RaycastHit hit;
            // The floor object is tracked only while grounded and is cleared in the air. A ray
            // that misses keeps the last floor.
            if(Physics.Raycast(transform.position, -Vector3.up, out hit, 3f, LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer)))
            {
                _floorTransform = hit.transform;
            }
        }
        else
        {
            _floorTransform = null;
        }
	}

    void OnDestroy()
    {
        InputMaster.Unregister(InputActionType.Crouch, KeyPressType.Down, OnCrouchDown);
        InputMaster.Unregister(InputActionType.Sprint, ToggleSprint);
        InputMaster.Unregister(InputActionType.Jump, OnDodgeDown);
    }

    void OnBackwardsPressed(float axis)
    {
        // disable sprinting if we're moving backwards
        if(axis < 0.0f)
        {
            isSprinting = false;
        }
    }

    void OnDodgeDown()
    {
        // can dodge if we're not jumping
        if(motor.grounded)
        {
            float vert = Input.GetAxis("Vertical");
            float horz = Input.GetAxis("Horizontal");
            // Dodging needs back input, or sideways input with no forward or back input. A forward
            // dodge is never allowed.
            if(vert < 0.0f || ((vert == 0.0f) && horz != 0.0f))
            {
                // dodge!
                if(Player.combatStaminaController.UseStamina(dodgeStaminaConsumption))
                {
                    if(vert < 0.0f)
                    {
                        _characterMovement.velocity += -transform.forward * dodgePower;
                    }
                    else if(horz > 0.0f)
                    {
                        _characterMovement.velocity += transform.right * dodgePower;
                    }
                    else if(horz < 0.0f)
                    {
                        _characterMovement.velocity += -transform.right * dodgePower;
                    }
                    else
                    {
                        // This is only reached if horz changed between the two reads. The stamina
                        // is already spent with no dodge.
                        return;
                    }

                    // A dodge within the last one's invulnerable time ends that one first, so its
                    // filter is not left on the player for good.
                    if(_dodgeHitMessageFilter != null)
                    {
                        CancelInvoke("RemoveInvulnerability");
                        RemoveInvulnerability();
                    }

                    // add invulnerability to player
                    _dodgeHitMessageFilter = Player.instance.gameObject.AddComponent<InvulnerabilityHitMessageFilter>();
                    _dodgeHitMessageFilter.audioClip = dodgeSound;
                    Player.gameUnit.hitMessageFilters.Add(_dodgeHitMessageFilter);

                    // timed removal of the invulnerability
                    Invoke("RemoveInvulnerability", dodgeInvulnerableTime);
                }

            }
        }
    }

    void RemoveInvulnerability()
    {
        Player.gameUnit.hitMessageFilters.Remove(_dodgeHitMessageFilter);
        Destroy(_dodgeHitMessageFilter);
        _dodgeHitMessageFilter = null;
    }

    void OnCrouchDown()
    {
        isCrouching = !isCrouching;
    }

    // runs until sprinting is false. Stopping will toggle off sprinting.
    IEnumerator SprintWatchCoroutine()
    {
        // One coroutine per sprint start. It drains combat stamina every frame and ends sprint
        // when nearly stopped. A squared speed below 0.1 means under about 0.32.
        while(isSprinting)
        {
            if(_characterMovement.velocity.sqrMagnitude < 0.1f)
            {
                isSprinting = false;
            }

            Player.combatStaminaController.UsePartialStamina(sprintStaminaConsumptionRate * Time.deltaTime);
            yield return null;
        }
    }

    void ToggleSprint()
    {
        isSprinting = !isSprinting;
    }

    void OnZeroCombatStamina()
    {
        isSprinting = false;
        isCrouching = false;
    }

    /// <summary>
	/// Returns the maximum speed that the player can move at when
	/// moving forwards(w), sideways(a and d), and backwards(s).
	/// </summary>
	public static float maxForwardSpeed
	{
		get { return instance._characterMovement.maxForwardSpeed; }
		set { instance._characterMovement.maxForwardSpeed = value; }
	}

	public static float maxSidewaysSpeed
	{
		get { return instance._characterMovement.maxSidewaysSpeed; }
		set { instance._characterMovement.maxSidewaysSpeed = value; }
	}

	public static float maxBackwardsSpeed
	{
		get { return instance._characterMovement.maxBackwardsSpeed; }
		set { instance._characterMovement.maxBackwardsSpeed = value; }
	}

    public bool isCrouching
    {
        get { return _isCrouching; }
        // Every crouch change is paired with an exact undo. The early return keeps the hear
        // distance, concealment, camo and speed changes from being applied twice.
        set
        {
            // don't cause unnecessary state changes
            if(_isCrouching == value)
            {
                return;
            }

            // can't sneak while sprinting
            if(isSprinting)
            {
                isSprinting = false;
            }

            _isCrouching = value;

            // move camera down
            if(_isCrouching)
            {
                // decrease sound level
                footsteps.hearDistance -= stepSoundReduction;

                // decrease visibility
                _aiVisible.concealment += sneakConcealment;
                _aiVisible.camo += sneakCamo;

                // move cam
                crouchCamAnim.Move(crouchCamOriginalPos - new Vector3(0.0f, crouchHeightOffset, 0.0f), crouchTransitionTime);
            }
            else
            {
                // increase sound level
                footsteps.hearDistance += stepSoundReduction;

                // increase visibility                
                _aiVisible.concealment -= sneakConcealment;
                _aiVisible.camo -= sneakCamo;
 
                // move cam back up
                crouchCamAnim.Move(crouchCamOriginalPos, crouchTransitionTime);
            }

            // modify movespeed
            ModifySpeedForCrouch(_isCrouching);

            // notify obs
            if(crouchStateChangedEvent != null)
            {
                crouchStateChangedEvent(_isCrouching);
            }

            // update hands
            HandAnimator.sneaking = _isCrouching;
        }
    }

    /// <summary>
    /// Gets a value indicating whether this <see cref="PlayerMovement"/> is sprinting.
    /// </summary>
    /// <value><c>true</c> if is sprinting; otherwise, <c>false</c>.</value>
    public bool isSprinting
    {
        get { return _sprinting; }
        set
        {
            // A request to sprint with zero combat stamina or sprint disabled becomes false, which
            // may leave the state unchanged.
            if(value)
            {
                if (Player.unitStats.GetStat(UnitStat.CombatStamina) == 0.0f || !_sprintEnabled)
                {
                    value = false;
                }
            }

            // don't cause unnecessary state changes
            if (_sprinting == value)
            {
                return;
            }

            // can't sprint while sneaking
            if(isCrouching)
            {
                isCrouching = false;
            }

            _sprinting = value;

            // modify the speeds
            if(_sprinting)
            {
                // Only forward and sideways speed get the bonus. It is stored so leaving sprint
                // subtracts what was added, even if weight changed sprintBonus meanwhile.
                _appliedSprintBonus = sprintBonus;
                maxForwardSpeed += sprintBonus;
                maxSidewaysSpeed += sprintBonus;

                // check for visibility change
                _aiVisible.baseCheckFrequency += sprintConcealment;

                // start routine checking for state end
                StartCoroutine(SprintWatchCoroutine());
            }
            else
            {
                maxForwardSpeed -= _appliedSprintBonus;
                maxSidewaysSpeed -= _appliedSprintBonus;
                _aiVisible.baseCheckFrequency -= sprintConcealment;                
            }

            // notify any obs
            if(sprintStateChangedEvent != null)
            {
                sprintStateChangedEvent(_sprinting);
            }

            HandAnimator.running = _sprinting;
        }
    }

    public Transform floorTransform
    {
        get { return _floorTransform; }
    }

    /// <summary>
    /// Returns the current velocity of the player.
    /// </summary>
    public static Vector3 velocity
    {
        get { return instance._characterMovement.velocity; }
    }

    /// <summary>
    /// Gets the speed that the player is moving at in world units per second.
    /// </summary>
    public static float speed
    {
        get { return instance._speedLastFrame; }
    }

    public static bool sprintEnabled
    {
        get { return instance._sprintEnabled; }
        set 
        { 
            instance._sprintEnabled = value;
            if(!value)
            {
                instance.isSprinting = false;
            }
        }
    }

    private void ModifySpeedForCrouch(bool crouchValue)
    {
        if(crouchValue)
        {
            // The reduction is stored so uncrouching adds back the same amount. Example: a speed
            // of 5 at 0.6 loses 3, leaving 2.
            _sneakForwardReduction = _characterMovement.maxForwardSpeed * SneakSpeedReductionPercent;
            _sneakBackwardsReduction = _characterMovement.maxBackwardsSpeed * SneakSpeedReductionPercent;
            _sneakSidewaysReduction = _characterMovement.maxSidewaysSpeed * SneakSpeedReductionPercent;

            _characterMovement.maxForwardSpeed -= _sneakForwardReduction;
            _characterMovement.maxBackwardsSpeed -= _sneakBackwardsReduction;
            _characterMovement.maxSidewaysSpeed -= _sneakSidewaysReduction;
        }
        else
        {
            _characterMovement.maxForwardSpeed += _sneakForwardReduction;
            _characterMovement.maxBackwardsSpeed += _sneakBackwardsReduction;
            _characterMovement.maxSidewaysSpeed += _sneakSidewaysReduction;

            _sneakForwardReduction = 0.0f;
            _sneakSidewaysReduction = 0.0f;
            _sneakBackwardsReduction = 0.0f;
        }
    }

    void OnWeightChange(float weight)
    {
        // The previous weight penalty is swapped for the new one. Example: weight going from 2 to
        // 5 lowers sprintBonus by 3.
        sprintBonus += -weight - _speedReductionFromWeight;
        _speedReductionFromWeight = -weight;
    }
}
