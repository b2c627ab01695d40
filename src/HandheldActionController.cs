/*
 * Turns primary and secondary input on a held item into HandheldActions, running one at a time. A
 * press starts its action when idle, re-presses the running action, or queues a queueable action
 * for inputBufferDuration. When the running action stops, the hold action starts if primary is
 * still held, and otherwise the queued action starts. Holding primary for holdDuration interrupts
 * a running primary swing and switches to hold1Action. A mouse unlock counts as releasing both
 * buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HandheldActionController : HandheldModel
{
    public bool action2IsHeld = true;

    public HandheldAction hold1Action;
    public HandheldAction action1Swing;
    public HandheldAction action2Swing;

    /// <summary>
    /// Generation counter for queue timeouts: each QueueAction increments it, so older timeout
    /// coroutines see a mismatch and exit without clearing a newer queued action.
    /// </summary>
    private int _bufferedCoroutineState;
    private HandheldAction _currentAction;
    private HandheldAction _queuedAction;
    private bool _action1Held;

    public float inputBufferDuration = 0.4f;
    /// <summary>
    /// Seconds primary must stay down before OnAction1Hold fires; a press at 10.0 fires on the
    /// first frame at or after 10.25.
    /// </summary>
    private float holdDuration = 0.25f;

    public override void OnDeactivated() {
        base.OnDeactivated();

        //stops current animations
        //the goal is to have nothing in the scene at this point, no sounds, nothing, just have it disappear
        if (_currentAction) _currentAction.StopAction();

        StopAllCoroutines();
        MouseMaster.instance.unlockEvent -= OnMouseUnlock;
    }

    public override void OnActivated() {
        base.OnActivated();

        _bufferedCoroutineState = 0;
        _currentAction = null;
        _action1Held = false;

        //this is the inverse of the OnDeactivated function, so it wont be added if it is removed
        MouseMaster.instance.unlockEvent += OnMouseUnlock;
    }

    public override void OnAction1Down() {
        // Started by name so that the StopCoroutine call with the same name in OnAction1Up can
        // cancel it on an early release.
        StartCoroutine("WaitForAction1Hold");

        StartOrQueueAction(action1Swing);
    }

    public override void OnAction2Down() {

        StartOrQueueAction(action2Swing);
    }

    public override void OnAction1Up() {
        _action1Held = false;

        if (this.gameObject == null) return;

        StopCoroutine("WaitForAction1Hold");

        if(action1Swing.isPlaying) action1Swing.ActionInputReleased();
        if(action2Swing.isPlaying) action2Swing.ActionInputReleased();
    }

    public override void OnAction2Up() {
        // With a held secondary action, releasing the button drops a pending queued secondary
        // swing so it does not fire after the release.
        if (action2IsHeld && _queuedAction == action2Swing) _queuedAction = null;
        if(action2Swing.isPlaying) action2Swing.ActionInputReleased();
    }

    public void OnAction1Hold() {
        _action1Held = true;

        //when we hold down the mouse, we want to get the leftHeldAttack, but only if the current action is the leftSwingAttack
        if (hold1Action && hold1Action.CheckConditions()) {

            if (_currentAction != null) {
                if (_currentAction == action1Swing) {
                    _currentAction.InterruptAction();

                    StartOrQueueAction(hold1Action);
                }
            }
        }
    }

    private bool StartOrQueueAction(HandheldAction newAction) {

        if (_currentAction != null) {
            // A press of the running action goes to that action first; if the action accepts it,
            // nothing is queued.
            if (newAction == _currentAction && _currentAction.ActionInputPressed()) return true;

            if (newAction.isQueueable) {
                QueueAction(newAction);
                return true;
            }

            return false;
        }

        return StartSwingAnimation(newAction);
    }

    private IEnumerator WaitForAction1Hold() {

        float endTime = Time.time + holdDuration;

        yield return null;

        while (Time.time < endTime) {
            yield return null;
        }

        OnAction1Hold();
    }

    private bool StartSwingAnimation(HandheldAction handheldAction) {

        if (!handheldAction) return false;

        _currentAction = handheldAction;

        // OnActionStopped is passed as the stop callback; if the action refuses to start, the slot
        // is cleared so the next press starts fresh.
        if (handheldAction.ActionInputPressed(OnActionStopped)) return true;

        _currentAction = null;
        return false;
    }

    private void OnActionStopped(HandheldAction handheldAction) {
        handheldAction.actionStoppedEvent -= OnActionStopped;

        if (_currentAction != null) {
            _currentAction = null;

            // A primary button that is still held chains straight into the hold action instead of
            // the queued one.
            if (_action1Held) StartOrQueueAction(hold1Action);
            else StartQueuedAction();
        }
    }

    private void QueueAction(HandheldAction action) {

        _queuedAction = action;

        StartCoroutine(RemoveQueuedActionAfterTime());
    }

    private void StartQueuedAction() {

        if (_queuedAction != null) {
            StartSwingAnimation(_queuedAction);
            _queuedAction = null;
        }
    }

    private IEnumerator RemoveQueuedActionAfterTime() {

        ++_bufferedCoroutineState;
        int startState = _bufferedCoroutineState;

        float endTime = Time.time + inputBufferDuration;

        // Waits until the buffer runs out, the queued action is consumed, or a newer QueueAction
        // changes the counter; an action queued at 5.0 with a 0.4 buffer is dropped after 5.4.
        while (startState == _bufferedCoroutineState && _queuedAction != null && Time.time < endTime) {
            yield return null;
        }

        // Only the newest timeout may clear the queue.
        if (startState == _bufferedCoroutineState) {
            _queuedAction = null;
        }
    }

    private void OnMouseUnlock() {
        OnAction1Up();
        OnAction2Up();
    }
}
