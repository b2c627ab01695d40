/*
 * Base for items with a click effect: a click checks CanApply and the conditions, then applies
 * directly or after a yes in a dialog, or shows the failure text. Applying runs the subclass's
 * OnApply, plays the sound, shows the success text and may use up one from the stack.
 */
using System;
using UnityEngine;


public abstract class ItemClickEffect : Conditional
{
    public AudioClip successSound;
    public bool confirmWithDialog;
    public bool consumeOnEffect = true;
    [Range(0, 1)]
    public float consumeChance = 1;
    public string successMessage;
    public string failureMessage = "Unable to use that item now";
    public string dialogMessage = "Use item?";

    public void OnClickEffect()
    {
        if (CanApply() && CheckConditions(GetConditionsParam()))
        {
            if (confirmWithDialog)
            {
                GUIMaster.OpenDialog(GetDialogMessage(), "Yes", "No", OnDialogResponse);
            }
            else
            {
                Apply();
            }
        }
        else
        {
            string failString = GetFailureMessage();
            // Null or empty text shows nothing, which lets subclasses suppress the message.
            if (failString != null && failString.Length > 0)
            {
                GUIMaster.ShowInfoText(failString);
            }
        }
    }

    void Apply()
    {
        OnApply();

        if (successSound)
        {
            SoundMaster.PlayQuick(successSound);
        }

        string successString = GetSuccessMessage();
        if (successString != null && successString.Length > 0)
        {
            GUIMaster.ShowInfoText(successString);
        }
        // A consumeChance of 0.25 consumes on about a quarter of uses; with consumeOnEffect false
        // nothing is consumed.
        if (consumeOnEffect && UnityEngine.Random.value <= consumeChance)
        {
            Item thisItem = GetComponent<Item>();
            if (thisItem)
            {
                thisItem.ModifyStackSize(-1);
            }
        }
    }

    protected abstract void OnApply();

    protected virtual bool CanApply()
    {
        return true;
    }

    protected virtual string GetDialogMessage()
    {
        return dialogMessage;
    }

    protected virtual string GetSuccessMessage()
    {
        return successMessage;
    }

    protected virtual string GetFailureMessage()
    {
        return failureMessage;
    }

    private void OnDialogResponse(bool answer)
    {
        // Answering no drops the use without applying or consuming anything.
        if (answer)
        {
            Apply();
        }
    }

    protected virtual UnityEngine.Object GetConditionsParam()
    {
        return null;
    }
}
