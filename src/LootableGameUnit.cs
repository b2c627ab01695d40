using UnityEngine;

public class LootableGameUnit : NonPlayerGameUnit
{
	#region Public
	/// <summary>
	/// Opens the loot window on death if the player is close enough.
	/// </summary>
	public bool openGUIOnDeath = false;
	
	/// <summary>
	/// The item container.
	/// </summary>
	[HideInInspector]
	public ItemContainer itemContainer;
	
	/// <summary>
	/// How long to wait before destroying after container is empty.
	/// </summary>
	public float containerEmptyDestroyDelay = 10;
	#endregion
	
	#region Private
	private Collider[] lootableColliders;
	#endregion
	
	#region Callbacks
	public void OnUpdateContainer()
	{
		// A negative delay turns off the empty-container cleanup completely.
		if(containerEmptyDestroyDelay >= 0 && itemContainer.items.Count < 1)
		{
			// Colliders are turned off so no one can interact with an empty container while the
			// destroy is pending.
			foreach(Collider lootableCollider in lootableColliders)
			{
				lootableCollider.enabled = false;
			}
			
			// Destroy gameobject after delay
			Invoke("DestroyGO", containerEmptyDestroyDelay);
		}
	}
	
	/// <summary>
	/// Called when lootable has been interacted with.
	/// </summary>
	public void OnInteract()
	{
		// Open loot window
		LootWindow.instance.Open(itemContainer);
	}
	#endregion
	
	#region Overrides
	protected override void OnAwake ()
	{
		base.OnAwake ();
		
		// Get ref to item container
		itemContainer = GetComponentInChildren<ItemContainer>();
	}
	
	protected override void OnDeath ()
	{
		// Generate Loot
		// Get model to use
		GameObject model;
		// The death model is created as a new world-space child, and the live model is destroyed.
		if(deathModel)
		{
			// Destroy any old model
			Destroy(this.model);
			
			model = Instantiate(deathModel, transform.position, transform.rotation) as GameObject;
			model.transform.parent = transform;
		}
		else
		{
			model = this.model;
		}
		
		// Find all lootable items that are children of this unit
		// For each child lootable
		Lootable[] lootables = transform.GetComponentsInImmediateChildren<Lootable>();
		// Loot is generated before the container callback gets registered, so filling it does not
		// set off the empty check early.
		foreach(Lootable lootable in lootables)
		{
			lootable.GenerateLoot();
		}
		
		// Register callback for container empty event
		itemContainer.onUpdateContainer.Register(OnUpdateContainer);
		
		// Set up lootable colliders
		lootableColliders = model.transform.GetComponentsInChildrenRursively<Collider>();
		foreach(Collider lootableCollider in lootableColliders)
		{
			// Attach lootable component
			WorldInteractable interactable = lootableCollider.gameObject.AddComponent<WorldInteractable>();
			interactable.interactEvent += OnInteract;
		}
		
		// Open death GUI if the player is close enough
		if(openGUIOnDeath)
		{
			// The squared distance is compared with a squared threshold so no square root is
			// needed.
			if((transform.position - Player.instance.transform.position).sqrMagnitude < LootWindow.instance.autoCloseInterfaceSqrDistance)
			{
				LootWindow.instance.Open(itemContainer);
			}
		}
		
		// Check to see if death should fold immediateley (due to no container contents)
		OnUpdateContainer();
	}
	
	protected override void OnTerminate ()
	{
		// Close lootable GUI for this object, if it's open
		if(LootWindow.instance && itemContainer)
		{
			// LootWindow may already be gone during teardown, which is why both references are
			// checked.
			LootWindow.instance.CloseThis(itemContainer);
		}
	}
	
	/// <summary>
	/// Destroy GameObject after death
	/// </summary>
	private void DestroyGO()
	{
		Destroy(gameObject);
	}
	#endregion
}
