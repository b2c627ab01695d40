using UnityEngine;

/** Simply sets the attached GUI's background color on hardcore mode. */
public class GUIColorOnHardcore : MonoBehaviour
{
    /** Color to apply. Black is an obvious choice. */
    public Color color = Color.black;

    void Start()
    {
        // Applied once at Start, so changing hardcore mode afterwards does not recolor panels that
        // already exist.
        if (SaveMaster.instance.isHardcore)
        {
            var gui = GetComponent<GUIObject>();
            if (gui)
            {
                gui.appearance.textureColor = color;
            }
        }
    }
}
