using UnityEngine;

/** Changes the color of a text label depending on whether the mouse is hovered over it. */
public class ChangeGUITextColorOnMouseover : GUIMouseoverLerp
{
    /** Handle to the gui object. Required. */
    public GUIObject targetGUI;

    /** Color to become when the mouse cursor is over the gui. */
    public Color mouseoverColor = Color.red;

    Color _lerpStartColor;
    Color _originalColor;

    protected override void Start()
    {
        base.Start();

        if (targetGUI == null)
        {
            targetGUI = GetComponent<GUIObject>();
        }

        // Captured once at Start; MouseOff always fades back to this color, even if the style
        // changes later.
        _originalColor = targetGUI.text.textStyle.normal.textColor;
    }

    protected override void MouseOn(float t)
    {
        targetGUI.text.textStyle.normal.textColor = Color.Lerp(_lerpStartColor, mouseoverColor, t);
    }

    protected override void MouseOff(float t)
    {
        targetGUI.text.textStyle.normal.textColor = Color.Lerp(_lerpStartColor, _originalColor, t);
    }

    protected override void OnStartLerp()
    {
        // Lerping from the current color instead of a fixed endpoint keeps the fade smooth when
        // hover flips partway through a transition.
        _lerpStartColor = targetGUI.text.textStyle.normal.textColor;
    }
}
