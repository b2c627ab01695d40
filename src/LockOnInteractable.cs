/*
 * Base for objects that lock mouse look while the interact button is held on them, and that run
 * OnInteractUpdate every frame during that time. OnInteract and OnInteractUp flip isInteracting,
 * and its setter locks or unlocks mouse look to match.
 */
using UnityEngine;

public class LockOnInteractable : MonoBehaviour
{

	private bool _isInteracting;
	private float _mouseDeltaX;
	private float _mouseDeltaY;
	public bool isInteracting
	{
		get
		{ 
			return _isInteracting;
		}
		set
		{
			_isInteracting = value;
			if(_isInteracting)
			{	
				MouseMaster.LockMouseLook();
			}
			else
			{
				MouseMaster.UnlockMouseLook();
			}
		}
	}

	/// <summary>
	/// Read fresh from the input axis on every access.
	/// </summary>
	public float mouseDeltaX
	{
		get 
		{ 
			return Input.GetAxis("Mouse X");
		}
	}
	
	public float mouseDeltaY
	{
		get 
		{ 
			return Input.GetAxis("Mouse Y");
		}
	}
	
	public virtual void OnInteract()
	{
		isInteracting = true;
	}
	
	public virtual void OnInteractUp()
	{
		isInteracting = false;
	}

	void Update ()
	{
		if(isInteracting)
		{
			OnInteractUpdate();
		}
	}
	
	/// <summary>
	/// Override point for subclasses, called from Update only while isInteracting is true.
	/// </summary>
	public virtual void OnInteractUpdate()
	{
	}
}
