/*
 * Turns the object's loot table into items added to the player's inventory, with a message.
 */
using UnityEngine;


[RequireComponent(typeof(Lootable))]
public class SalvageableItem : MonoBehaviour
{
    public void Salvage()
    {
        var lootableComponent = GetComponent<Lootable>();
        var items = lootableComponent.GenerateLootArray();
        Inventory.instance.AddItems(items);
        GUIMaster.ShowInfoText("You manage to salvage some materials");
    }
}
