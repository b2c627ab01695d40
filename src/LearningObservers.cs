/*
 * On each periodic update, raises updated for any attached handlers.
 */
using UnityEngine;
using System;

public class LearningObservers : PeriodicUpdater {

    public event EventHandler updated;

    protected override void OnUpdate()
    {
        if (updated != null) 
        {
            updated(this, EventArgs.Empty);
        }
    }
}
