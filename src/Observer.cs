using System.Collections.Generic;
using System;

/// <summary>
/// Non-Generic Observer
/// </summary>
public class Observer
{
    private List<Action> _targets = new List<Action>();

    private bool _mute;
    /// <summary>
    /// When muted, the observer will not broadcast any messages.
    /// </summary>
    public bool mute
    {
        get { return _mute; }
        set { _mute = value; }
    }

    /// <summary>
    /// Registers the action as a target for the observer to broadcast notification to when notifying.
    /// </summary>
    public void Register(Action a)
    {
        // Duplicates are allowed; an action registered twice runs twice per Notify.
        _targets.Add(a);
    }

    /// <summary>
    /// Removes the target action from the list of target notified by this observer.
    /// </summary>
    public void Unregister(Action a)
    {
        // Removes only the first matching entry, so a twice-registered action needs two calls.
        _targets.Remove(a);
    }

    /// <summary>
    /// Notifies registered targets.
    /// </summary>
    public void Notify()
    {
        // Notifications sent while muted are dropped, not held for after unmute.
        if (!mute)
        {
            // Iterating a snapshot lets a target register or unregister during Notify without
            // breaking the loop; such changes take effect on the next Notify.
            Action[] snapshot = _targets.ToArray();
            foreach (Action a in snapshot)
            {
                // An exception thrown by a target stops the remaining targets for this Notify.
                a();
            }
        }
    }

    /// <summary>
    /// Mutes the observer.
    /// </summary>
    public void Mute()
    {
        mute = true;
    }
    /// <summary>
    /// Unmutes the observer.
    /// </summary>
    public void Unmute()
    {
        mute = false;
    }
}

/// <summary>
/// Generic Observer.
/// </summary>
public class Observer<T>
{
    private List<Action<T>> _targets = new List<Action<T>>();

    private bool _mute;
    /// <summary>
    /// When muted, the observer will not broadcast any messages.
    /// </summary>
    public bool mute
    {
        get { return _mute; }
        set { _mute = value; }
    }

    /// <summary>
    /// Registers the action as a target for the observer to broadcast notification to when notifying.
    /// </summary>
    public void Register(Action<T> a)
    {
        _targets.Add(a);
    }

    /// <summary>
    /// Removes the target action from the list of target notified by this observer.
    /// </summary>
    public void Unregister(Action<T> a)
    {
        _targets.Remove(a);
    }

    /// <summary>
    /// Notifies registered targets with the given parameter of generic type T.
    /// </summary>
    public void Notify(T arg)
    {
        if (!mute)
        {
            // Same snapshot rule as the non-generic Observer; every target receives the same arg.
            Action<T>[] snapshot = _targets.ToArray();
            foreach (Action<T> a in snapshot)
            {
                a(arg);
            }
        }
    }

    /// <summary>
    /// Mutes the observer.
    /// </summary>
    public void Mute()
    {
        mute = true;
    }
    /// <summary>
    /// Unmutes the observer.
    /// </summary>
    public void Unmute()
    {
        mute = false;
    }
}
