using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/** Handles all GUI drawing and window management. */
public class GUIMaster : MonoBehaviour
{
    /** Handle to the GUI Window that gets opened during a dialog event. */
    public DialogGUI dialogWindow;

    /** Handle to the GUI Window that shows temporary notification popups (like "level up", etc). */
    public GUIObject infoGUI;

    /** Handles all messages about damage that you've done (the red popup text). */
    public GUIDamageTextQueue outgoingDamageGUI;

    /** Handles all messages about damage that you've taken (the yellow popup text). */
    public GUIDamageTextQueue incomingDamageGUI;

    /** Time before the next message disappears in the notification popup. */
    public float infoTextDuration = 3;

    /** Auto-close certain windows (like dialogs or containers) if the player is this far away. */
    public float autoCloseInterfaceSqrDistance = 25;

    /** A quick list of GUITextures that exist. These aren't actually used anywhere externally, but
     * they are turned off automatically all in one shot when using the "Hide GUI" buttons. */
    public GUITexture[] guiTextures;

    /** A quick list of GUIObjects that exist. These aren't actually used anywhere externally, but
     * they are turned off automatically all in one shot when using the "Hide GUI" buttons. */
    public GUIObject[] guiObjects;

    /** Singleton instance. */
    public static GUIMaster instance;

    /// <summary>
    /// Each depth maps to one multicast delegate; functions registered at the same depth run in the
    /// order they were added.
    /// </summary>
    private Dictionary<int, System.Action> onGUIEvents = new Dictionary<int, System.Action>();
    /// <summary>
    /// Starts empty, as onGUIEvents does, so an OnGUI before any registration draws nothing. The
    /// first registration at any depth rebuilds this list.
    /// </summary>
    private List<int> keyOrder = new List<int>();

    /** Shows each message for at least infoTextDuration before showing the next one. */
    private Queue<string> infoTextQueue = new Queue<string>();

    private bool _infoTextShowing = false;
    private int _openWindowCount = 0;

    /** Registers a GUI function to be called inside OnGUI. GUIMaster will call all registered
     * functions on the default depth. */
    public static void RegisterGUIFunction(System.Action guiFunction)
    {
        RegisterGUIFunction(guiFunction, 100);
    }

    /** Unregisters a GUI function from the default depth. This function will no longer be called
     * inside the OnGUI function. */
    public static void UnregisterGUIFunction(System.Action guiFunction)
    {
        // Guards against unregistering during teardown, after OnDestroy has cleared instance.
        if (instance)
        {
            UnregisterGUIFunction(guiFunction, 100);
        }
    }


    /** Registers a GUI function to be called in OnGUI. GUI functions are organized by "depth" and
     * depth determines the order in which it gets called (higher numbers first, lower numbers
     * later). */
    public static void RegisterGUIFunction(System.Action guiFunction, int depth)
    {
        bool keyNotHere = false;
        // Dereferences instance without a check, so this must not run before Awake has set the
        // singleton.
        if (!instance.onGUIEvents.ContainsKey(depth))
        {
            // this level hasn't been inserted yet, so we want to rebuild the key order afterwards
            keyNotHere = true;
            instance.onGUIEvents[depth] = guiFunction;
        }
        else
        {
            // concatenate
            instance.onGUIEvents[depth] += guiFunction;
        }

        if (keyNotHere)
        {
            // a new depth was added, so rebuild the key order
            instance.BuildKeyOrder();
        }
    }


    /** Unregisters a GUI function at a specific depth. */
    public static void UnregisterGUIFunction(System.Action guiFunction, int depth)
    {
        if (instance && instance.onGUIEvents.ContainsKey(depth))
        {
            instance.onGUIEvents[depth] -= guiFunction;

            // Removing the last delegate from a multicast leaves null. The depth must then be
            // dropped, or OnGUI would call Invoke on null.
            if (instance.onGUIEvents[depth] == null)
            {
                // nothing is left at this depth, drop it from the key order
                instance.onGUIEvents.Remove(depth);
                instance.BuildKeyOrder();
            }
        }
    }


    /** Opens a dialog window. */
    public static void OpenDialog(string text, string optionTrue, string optionFalse, System.Action<bool> callback)
    {
        // The dialog needs a free cursor to click its options; the check allows dialogs to open
        // when no MouseMaster exists.
        if (MouseMaster.instance)
        {
            MouseMaster.UnlockMouse();
        }

        instance.dialogWindow.Open(text, optionTrue, optionFalse, callback);
    }


    /** Shows a new pop-up text at the bottom of the screen.  */
    public static void ShowInfoText(string text)
    {
        // Empty and null messages are ignored, so they never take a slot in the timed queue.
        if (text != null && text != string.Empty)
        {
            instance.AddInfoText(text);
        }
    }


    /** Turns OFF every GUI visibility bit in the entire program. */
    public static void HideGUI()
    {
        foreach (GUITexture t in instance.guiTextures)
        {
            t.enabled = false;
        }

        foreach (GUIObject o in instance.guiObjects)
        {
            o.Hide();
        }
    }


    /** Turns ON every GUI visibility bit in the entire program. */
    public static void ShowGUI()
    {
        foreach (GUITexture t in instance.guiTextures)
        {
            t.enabled = true;
        }

        foreach (GUIObject o in instance.guiObjects)
        {
            o.Show();
        }
    }


    /** Adds a damage text to the outgoing damage queue. It'll be drawn as a red sliding text. */
    public static void ShowOutgoingDamage(float amount, HitMessage hit)
    {
        // Zero and negative amounts produce no popup.
        if (amount > 0)
        {
            instance.outgoingDamageGUI.AddText(amount, hit);
        }
    }


    /** Adds a damage text to the incoming damage queue. It'll be drawn as a yellow sliding text. */
    public static void ShowIncomingDamage(float amount, HitMessage hit)
    {
        if (amount > 0)
        {
            instance.incomingDamageGUI.AddText(amount, hit);
        }
    }


    /** Whenever a window that locks the mouse (any window) is open, the mouse will be unlocked.
     * The last window to close will relock the mouse to the center of the screen. To use this,
     * simply set this integer.
     * 
     *   1) Instantiate the window (or re-open it if it's not visible).
     *   2) Set instance.openWindowCount by incrementing it by one.
     *   3) When the window is closed, or the window is destroyed,
     *         when you set instance.openWindowCount decrement it by one then destroy the window.
     */
    public int openWindowCount
    {
        get
        {
            return _openWindowCount;
        }

        set
        {
            _openWindowCount = value;

            // Any nonzero count unlocks the mouse. Only the exact transition to zero locks it
            // again, so every increment needs a matching decrement.
            if (_openWindowCount == 0)
            {
                // all windows are closed, lock the mouse again
                MouseMaster.LockMouse();
            }
            else
            {
                MouseMaster.UnlockMouse();
            }
        }
    }


    /** Starts a coroutine on the singleton which will show a message on the bottom pop-up bar.
     * Messages are queued up, and each message waits until a specific amount of time had
     * passed before disappearing. While more messages are waiting, this time runs out faster. */
    public void AddInfoText(string text)
    {
        infoTextQueue.Enqueue(text);

        // A coroutine that is already running picks up the new message from the queue, so only one
        // is ever started at a time.
        if (!_infoTextShowing)
        {
            StartCoroutine(ShowInfoTextCoroutine());
        }
    }


    /** Calls all registered OnGUI functions, se RegisterGUIFunction(). */
    void OnGUI()
    {
        // keyOrder is sorted descending, so higher depths draw first and lower depths draw on top
        // of them.
        foreach (int key in keyOrder)
        {
            onGUIEvents[key].Invoke();
        }
    }


    void Awake()
    {
        instance = this;
    }


    void OnDestroy()
    {
        instance = null;
    }


    void BuildKeyOrder()
    {
        // Rebuilt from scratch only when a depth is added or removed; a later registration at an
        // existing depth does not touch the order.
        keyOrder = onGUIEvents.Keys.ToList();
        keyOrder.Sort();
        keyOrder.Reverse();
    }


    static void CreateInstance()
    {
        var instanceGO = new GameObject("GUIMaster");
        instance = instanceGO.AddComponent<GUIMaster>();
    }


    IEnumerator ShowInfoTextCoroutine()
    {
        _infoTextShowing = true;

        while (infoTextQueue.Count > 0)
        {
            infoGUI.text.text = infoTextQueue.Dequeue();
            infoGUI.SendMessage("Open");

            float startTime = Time.time;
            // Each frame with messages still waiting moves startTime back by five extra frames'
            // worth, so a backlog clears about six times faster. With a 3 second duration, a
            // waiting queue shortens this to about 0.5 seconds.
            while (Time.time - startTime < infoTextDuration)
            {
                if (infoTextQueue.Count > 0)
                {
                    // Speed up by adjusting the start time as if we also waited this amount of time
                    startTime -= Time.deltaTime * 5;
                }
                yield return null;
            }

            infoGUI.SendMessage("Close");
            // Gives the Close transition time to play before the next message is written into the
            // same text object.
            yield return new WaitForSeconds(0.2f);
        }

        // Cleared only after the queue is empty, so AddInfoText never starts a second coroutine
        // while this one is still draining.
        _infoTextShowing = false;
    }
}
