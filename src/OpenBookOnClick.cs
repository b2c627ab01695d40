/*
 * Clicking the item toggles the book text view for the assigned text asset.
 */
using UnityEngine;

public class OpenBookOnClick : ItemClickEffect
{
    public TextAsset textAsset;

    protected override void OnApply() {
        BookTextGUI.Toggle(textAsset);
    }
}
