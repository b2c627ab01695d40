using UnityEngine;

/** Plays the AudioSource's clip whenever a particular GUIObject is moused over, using events. */
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(GUIObject))]
public class SoundOnGUIMouseover : MonoBehaviour
{
    GUIObject gui;

    void Start()
    {
        gui = GetComponent<GUIObject>();
        // The handler is registered once and never removed, so it stays attached to the GUIObject
        // for its whole lifetime.
        gui.OnMouseEnterGUIObserver.Register(OnMouseoverGUI);
    }

    void OnMouseoverGUI()
    {
        audio.Play();
    }
}
