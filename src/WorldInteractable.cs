/*
 * Receives targeting and interaction messages from the player's ray and turns them into cursor
 * changes and custom messages. On interact it can relay a named message up the parent chain, to
 * its direct children and to its own components. It then raises interactEvent and can also notify
 * PlayerWorldInteraction of a long interaction. On destroy it hides the interact cursor, just as
 * when targeting ends.
 */
using UnityEngine;

public class WorldInteractable : MonoBehaviour
{
	public event System.Action interactEvent;
	
	public bool unequipHandhelds;
	
	public bool sendMessage;
	public bool relayUpwards;
	public bool relayDownwards;
	public bool sendNullParam;
	
	public bool showInteractCursor = true;
	
	public string message = "OnInteract";
	
	public void OnTarget()
	{ 
		if(showInteractCursor)
		{
			MouseMaster.ShowInteractCursor(true);
		}
	}	
	
	public void OnTargetExit()
	{ 
		if(showInteractCursor)
		{
			MouseMaster.ShowInteractCursor(false);
		}
	}
	
	public void OnInteract()
	{
		if(sendMessage)
		{
			if(relayUpwards &&  transform.parent)
			{
				if(sendNullParam)
				{
					transform.parent.SendMessageUpwards(message, null, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					transform.parent.SendMessageUpwards(message, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			if(relayDownwards)
			{
				// Only the immediate children receive the message here.
				foreach(Transform childTransform in transform)
				{
					if(sendNullParam)
					{
						childTransform.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						childTransform.SendMessage(message, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
	
			// The object's own components already get OnInteract, and sending it again would run
			// this method again without end.
			if(message != "OnInteract")
			{
				if(sendNullParam)
				{
					SendMessage(message, null);
				}
				else
				{
					SendMessage(message);
				}
			}
		}
		
		if( interactEvent != null)
		{
			interactEvent();
		}
		
		if(unequipHandhelds)
		{
			PlayerWorldInteraction.NotifyOfLongInteraction();
		}
	}	
	
	/// <summary>
	/// Always returns true after running OnInteract.
	/// </summary>
	public bool DoAction(object o)
	{
		OnInteract();
		return true;
	}
	
	void OnDestroy()
	{
		OnTargetExit();
	}
}
