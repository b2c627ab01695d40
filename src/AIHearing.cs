/*
 * Lets code broadcast a sound to every registered listener and keeps, for each listener, the
 * latest sound it could hear. MakeSound walks the static list that Start fills and OnDestroy
 * empties. Each listener checks range in HearSound and stores the sound in lastHeardSound. Update
 * clears a sound one Update after first noting it, so code polling heardSound reacts once per
 * sound.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A simple AI script to allow sound detection behavior.
/// </summary>
public class AIHearing : MonoBehaviour, IDisableable
{
    private static List<AIHearing> AIListeners = new List<AIHearing>();
    private AISound _lastHeardSound;
    private AISound _lastFrameSound; //so we don't keep reacting to it when theres another sound audible
    private bool _disabled;

    public float acutiy = 1;

    public static void MakeSound(Transform t, float volume)
    {
        MakeSound(t, volume, AISoundType.Default);
    }

    public static void MakeSound(Transform t, float volume, AISoundType type)
    {
        foreach (AIHearing listener in AIListeners)
            listener.HearSound(t, volume, type);
    }

    public void HearSound(Transform t, float volume, AISoundType type)
    {
        if (disabled)
            return;
        float sqrDistance = Vector3.SqrMagnitude(t.position - transform.position);
        // Range is compared in squares, so the hearing radius is volume times the square root of
        // acutiy. Volume 10 with acutiy 1 reaches 10 units, and with acutiy 4 it reaches 20.
        float maxHearDistance = volume * volume * acutiy;
        if (sqrDistance <= maxHearDistance)
        {
            AISound sound = new AISound();
            sound.location = t.position;
            sound.transform = t;
            sound.type = type;
            lastHeardSound = sound;
        }
    }

    public void HearSound(Transform t, float volume)
    {
        HearSound(t, volume, AISoundType.Default);
    }

    void Start()
    {
        AIListeners.Add(this);
    }

    void Update()
    {
        //don't repeat to hear the same sound
        if (lastHeardSound != null)
        {
            // Each heard sound is a new object, so it only matches _lastFrameSound after it has
            // survived one Update; clearing it then stops repeated reactions to it.
            if (lastHeardSound == _lastFrameSound)
                lastHeardSound = null;
            _lastFrameSound = lastHeardSound;
        }
    }

    void OnDestroy()
    {
        AIListeners.Remove(this);
    }

    public bool disabled
    {
        get
        {
            return _disabled;
        }
        set
        {
            _disabled = value;
            if (_disabled)
                lastHeardSound = null;
        }
    }

    public AISound lastHeardSound
    {
        get
        {
            return _lastHeardSound;
        }
        set
        {
            _lastHeardSound = value;
        }
    }

    /// <summary>
    /// True if the script has a sound that is new to hear.
    /// </summary>
    public bool heardSound
    {
        get
        {
            if (lastHeardSound != null)
                return true;
            return false;
        }
    }
}
