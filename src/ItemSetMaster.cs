/*
 * Tracks how many pieces of each item set are active and applies or removes set-bonus effects as
 * counts cross their thresholds. Items call the static methods, which forward to the single
 * instance assigned in Awake, so it must exist before any set count changes.
 */
using System;
using System.Linq;
using UnityEngine;


public class ItemSetMaster : MonoBehaviour
{
    public ItemSetEffectReference[] setEffects;
    public static ItemSetMaster instance;

    public static void IncreaseSetCount(ItemSetEnum setID)
    {
        instance.IncreaseSetCountI(setID);
    }

    public static string GetSetDescription(ItemSetEnum setID)
    {
        // Lists every bonus entry for the set with its required count.
        var matchingEffects = instance.setEffects.Where(n => n.itemSetID == setID);

        string setDescription = "\n";

        foreach (ItemSetEffectReference handle in matchingEffects)
        {
            string setCountString = "Set bonus (" + handle.requiredSetCount + ") ";
            setDescription += " " + setCountString + handle.effectDescription + " ";
        }

        return setDescription;
    }

    public static void DecreaseSetCount(ItemSetEnum setID)
    {
        instance.DecreaseSetCountI(setID);
    }

    public void IncreaseSetCountI(ItemSetEnum setID)
    {
        ModifySetCount(setID, 1);
    }

    public void DecreaseSetCountI(ItemSetEnum setID)
    {
        ModifySetCount(setID, -1);
    }

	// Use this for initialization
    private void Awake()
	{
	    instance = this;
	}

    private void ModifySetCount(ItemSetEnum setID, int amount)
    {
        if (setEffects == null || amount == 0)
        {
            return;
        }

        // A set can have several entries, one per threshold, and each keeps its own count.
        var matchingEffectHandles = setEffects.Where(n => n.itemSetID == setID).ToArray();
        foreach (ItemSetEffectReference effectHandle in matchingEffectHandles)
        {
            Effect[] thisSetEffects = effectHandle.effectsTransform.GetComponents<Effect>();
            // Removal fires only when the count sits exactly at the threshold and drops: required
            // 3, count 3, amount -1 unapplies and leaves 2.
            if (effectHandle.requiredSetCount == effectHandle.count && amount < 0)
            {
                foreach (Effect effect in thisSetEffects)
                {
                    effect.UnApply();
                }
                if (effectHandle.removeMessage != String.Empty)
                {
                    GUIMaster.ShowInfoText(effectHandle.removeMessage);
                }
            }
            else if (effectHandle.count < effectHandle.requiredSetCount && effectHandle.count + amount >= effectHandle.requiredSetCount)
            {
                foreach (Effect effect in thisSetEffects)
                {
                    effect.Apply();
                }
                if (effectHandle.applyMessage != String.Empty)
                {
                    GUIMaster.ShowInfoText(effectHandle.applyMessage);
                }
            }
            // The count changes whether or not a threshold was crossed.
            effectHandle.count += amount;
        }
    }
}
