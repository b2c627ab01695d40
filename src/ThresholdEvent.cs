using UnityEngine;
using System;

/// <summary>
/// A class to keep track of incoming and outgoing counts.
/// You can watch integers using addition and subtraction, and you can
/// specify a callback function to occur when the count hits 0.
/// </summary>
public class ThresholdEvent {

    public System.Action callback;

    private int _count;
    public int count {
        get { return _count; }
        set {
            _count = value;
            // A count at or below zero is stored as zero and fires the callback.
            if (_count <= 0) {
                _count = 0;
                if (callback != null) {
                    callback();
                }
            }
        }
    }

    public ThresholdEvent() { }
    public ThresholdEvent(System.Action callback) {
        this.callback = callback;
    }
    public ThresholdEvent(System.Action callback, int initialCount) {
        this.callback = callback;
        _count = initialCount;
    }

    public void Decrement() {
        count = count - 1;
    }

    public void Increment() {
        count = count + 1;
    }
}
