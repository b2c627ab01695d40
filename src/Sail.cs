using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class Sail : MonoBehaviour
{
	
	public AudioClip toggleSound;
	public AudioClip openSound;
	public AudioClip firstSailMusic;

	public Renderer sailRenderer;
	
	public float sailPower;
	public float windPower;
	
	Rigidbody _parentRigidbody;
	
	private float _actualPower;
	
	#region Activation
	/// <summary>
	/// Callback invoked when interact is activated
	/// </summary>
	public void OnInteract ()
	{
		//Toggle active status
		isActive = !isActive;
		
		// If just turned on
		if(isActive)
		{
			// The count goes up only when the sail is raised, not when it is lowered.
			StatisticsMaster.instance.sailsRaised++;
			
			// Play music the first time a sail is raised
			if(StatisticsMaster.instance.sailsRaised == 1)
			{
				// The music plays only when the running count reaches 1.
				SoundMaster.PlayMusic(firstSailMusic);
			}
		}
	}

	private bool _isActive = false;
	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="Sail"/> is active.
	/// Flags to renderer and plays the sail sounds.
	/// </summary>
	/// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
	public bool isActive
	{
		get{ return _isActive; }
		
		set
		{
			_isActive = value;
			
			// If set to true, show the sail
			if(_isActive)
			{
				sailRenderer.enabled = true;
				if(openSound)
				{
					audio.PlayOneShot(openSound);
				}
				
			}
			// If inactive, hide current sail
			else
			{
				sailRenderer.enabled = false;
			}
			
			if(toggleSound)
			{
				// The toggle sound plays in both directions, on top of the open sound when
				// raising.
				audio.PlayOneShot(toggleSound);
			}
		}
	}
	#endregion
	
	#region Monobehaviour Callbacks
	/// <summary>
	/// Initialize this instance.
	/// </summary>
	void Start ()
	{
		Initialize();
	}
	
	/// <summary>
	/// Drive position each physics step, so the push does not grow with the frame rate.
	/// </summary>
	void FixedUpdate()
	{
		// Apply wind forces if sail is out and wind is present
		if(isActive && _parentRigidbody)
		{
			// Wind only counts when it blows along the sail's forward direction; a headwind gives
			// zero, not a negative value.
			float windFactor = Mathf.Clamp01(Vector3.Dot(transform.forward, WindMaster.windDirection));
			// Base sail power and the boat bonus are applied even with no wind at all.
			_parentRigidbody.AddForce(transform.forward * (windFactor * windPower + sailPower + BoatMaster.speedBonus));
		}
	}
	
	
	/// <summary>
	/// Metacode for component desturction.
	/// </summary>
	void OnDestroy()
	{
	}
	#endregion
	
	#region Private methods
	/// <summary>
	/// Assigns rigidbody reference and handles other first-run initialization operations.
	/// </summary>
	private void Initialize()
	{
		// Searches ancestors because the sail is mounted under the boat's Rigidbody.
		_parentRigidbody = this.GetComponentInAncestors<Rigidbody>();
		
		// Disable sail by default
		sailRenderer.enabled = false;
	}
	
	#endregion
}
