using UnityEngine;

public class SingletonItemContainerGUIController : MonoBehaviour {

	public GUIWindow guiWindow;
	public ItemContainerGUI icGUI;
	public ItemContainer transferContainer;

	public float autoCloseInterfaceSqrDistance = 100f;

	private ItemContainer _lastIC;

	
	public void Open(ItemContainer itemContainer) {
		// Don't open if I am already opened and the current IC is the same as this one.
		if (guiWindow.isOpen && _lastIC == itemContainer) {
			return;
		}

		// A null or destroyed container leaves the window unchanged.
		if (itemContainer) {
			_lastIC = itemContainer;
			icGUI.SetTargetContainer(itemContainer);
			// Each opened container is pointed at the shared transfer container.
			itemContainer.transferContainer = transferContainer;
			guiWindow.Open();
		}
	}

	public void Close() {
		guiWindow.Close();
	}

	public void CloseThis(ItemContainer itemContainer) {
		// Only closes when this container is the one being shown.
		if (guiWindow.isOpen && icGUI.itemContainer == itemContainer) {
			Close();
		}
	}

	public void ToggleOpen(ItemContainer itemContainer) {
		// Closing ignores the argument; any open container is closed.
		if (guiWindow.isOpen) {
			Close();
		}
		else {
			Open(itemContainer);
		}
	}

	void Awake () {
		OnAwake();
	}

	protected virtual void OnAwake () {}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A distance of 0 disables auto-closing; 100 means closing beyond 10 units.
		if (guiWindow.isOpen && autoCloseInterfaceSqrDistance != 0) {
			float sqrDistance = (icGUI.itemContainer.transform.position - Framework.playerTransform.position).sqrMagnitude;
			if (sqrDistance > autoCloseInterfaceSqrDistance) {
				print ("closing window because it is too far");
				Close();
			}
		}
	}
}
