using UnityEngine;

/// <summary>
/// The trade window of the merchant last interacted with. While it is open, the merchant's
/// containers give bought items to transferContainer, and items clicked in the inventory go to the
/// merchant's first container to be sold. Opening it also completes the merchant's quests whose
/// conditions are met.
/// </summary>
public class MerchantWindowController : MonoBehaviour
{
	public GUIWindow guiWindow;
	public ItemContainerGUI[] icGUIs;
	public ItemContainer transferContainer; //where bought items go; the inventory's inactive container when unset
	public float autoCloseInterfaceSqrDistance = 100f;

	[HideInInspector]
	public GameObject currentMerchantGameobject;

	public static MerchantWindowController instance;

	ItemContainer[] _merchantContainers;

	public void Toggle(ItemContainer[] itemContainers)
	{
		if(guiWindow.isOpen)
		{
			Close();
		}
		else
		{
			Open(itemContainers);
		}
	}

	public void Open(ItemContainer[] itemContainers)
	{
		ReleaseContainers();
		_merchantContainers = itemContainers;

		ItemContainer buyTarget = transferContainer ? transferContainer : Inventory.instance.inactiveItemContainer;
		for(int i = 0; i < itemContainers.Length; i++)
		{
			itemContainers[i].transferContainer = buyTarget;
			if(i < icGUIs.Length)
			{
				icGUIs[i].SetTargetContainer(itemContainers[i]);
			}
		}
		if(itemContainers.Length > 0)
		{
			Inventory.instance.SetTempTransferContainer(itemContainers[0]);
		}

		guiWindow.Open();
		CompleteQuests();
	}

	public void Close()
	{
		guiWindow.Close();
	}

	void CompleteQuests()
	{
		if(!currentMerchantGameobject)
		{
			return;
		}
		foreach(Quest quest in currentMerchantGameobject.GetComponentsInChildren<Quest>())
		{
			if(quest.isQuestAvailable && quest.CompleteQuest())
			{
				GUIMaster.ShowInfoText(quest.questName + " completed");
			}
		}
	}

	/// <summary>
	/// Outside trading, the merchant's containers have no transfer container, so items added to
	/// them (stock, loads) are not paid for.
	/// </summary>
	void ReleaseContainers()
	{
		if(_merchantContainers == null)
		{
			return;
		}
		foreach(ItemContainer c in _merchantContainers)
		{
			if(c)
			{
				c.transferContainer = null;
			}
		}
		_merchantContainers = null;
		if(Inventory.instance)
		{
			Inventory.instance.SetTempTransferContainer(null);
		}
	}

	void OnOpenStateChanged(bool open)
	{
		if(!open)
		{
			ReleaseContainers();
		}
	}

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		guiWindow.openStateChangedEvent += OnOpenStateChanged;
	}

	void Update()
	{
		// A distance of 0 disables auto-closing.
		if(guiWindow.isOpen && autoCloseInterfaceSqrDistance != 0 && currentMerchantGameobject)
		{
			float sqrDistance = (currentMerchantGameobject.transform.position - Framework.playerTransform.position).sqrMagnitude;
			if(sqrDistance > autoCloseInterfaceSqrDistance)
			{
				Close();
			}
		}
	}
}
