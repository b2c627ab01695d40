/*
 * On click, generates loot from the required Lootable, shows one info line per item, adds all of
 * it to the inventory and plays the pickup sound.
 */
using UnityEngine;

[RequireComponent(typeof(Lootable))]
public class GiveLootOnClick : ItemClickEffect
{
    protected override void OnApply() {
        var lootable = GetComponent<Lootable>();

        var loot = lootable.GenerateLootArray();

        foreach (Item item in loot) {
            GUIMaster.ShowInfoText(item.ToString() + " received");
        }

        Inventory.instance.AddItems(loot);

        SoundMaster.PlayPickupSound();
    }
}
