/*
 * Registers an input action on Start that spawns the item prefab and adds it to the given
 * container each time the action fires.
 */
using UnityEngine;

public class inventoryFillDebug : MonoBehaviour {
    public ItemContainer ic ;
    public GameObject itemPrefab ;
    public InputActionType button ;

    void Start() {
        InputMaster.Register(button,AddItem);
    }

    void AddItem() {
        var itemObj = Instantiate(itemPrefab) as GameObject ;
        var item = itemObj.GetComponent<Item>();
        if( item ) {
            ic.AddItem(item);
        }
    }
}
