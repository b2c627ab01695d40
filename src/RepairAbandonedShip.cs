/*
 * Repairs a boat in exchange for a list of items. Repair opens a confirm dialog listing them; on
 * confirm the items are destroyed from the inventory, the object is swapped via ReplacePrefab, and
 * prefab state is saved. If DestroyItems returns false, the player is told they lack materials.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ReplacePrefab))]
public class RepairAbandonedShip : MonoBehaviour
{
    public ItemCount[] requiredComponents;

	public AudioClip repairClip;
    
    private List<Item> _itemsToRemove;
    
    public string message = "Repairing this boat will take:";
    public string repairedInfoText = "Boat Repaired";
    public string insufficientMaterialsInfoText = "You need more materials to repair the ship";
    
    public void Repair()
    {
        GUIMaster.OpenDialog(BuildDialogText(), "Repair", "Cancel", OnDialogResponse);
    }
    
    private void OnDialogResponse(bool answeredTrue)
    {
        if (answeredTrue)
        {

			// Replacement and saving run only when DestroyItems reports success.
			if (Inventory.instance.DestroyItems(requiredComponents))
            {
                if(repairClip)
                    SoundMaster.PlayQuick(repairClip);

				GetComponent<ReplacePrefab>().Replace();

                if (repairedInfoText.Length > 0)
                {
                    GUIMaster.ShowInfoText(repairedInfoText);
                }
                PrefabMaster.instance.Save();
            }
           	else
            {
                GUIMaster.ShowInfoText(insufficientMaterialsInfoText);
            }
        }
    }
    
    private string BuildDialogText()
    {
        string dialogText = message + "\n";
        foreach (ItemCount itemCount in requiredComponents)
        {
			// Adds one line per entry, such as "3 Plank"; each itemPrefab needs an Item component.
			dialogText = string.Format("{0}{1} {2}\n", dialogText, itemCount.count, itemCount.itemPrefab.GetComponent<Item>().title);
        }
        return dialogText;
    }
    
}
