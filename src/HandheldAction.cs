using UnityEngine;
using System;

/// <summary>
/// One action of a held item, such as a swing, run by HandheldActionController. It starts when
/// its conditions pass and raises actionStoppedEvent once when it ends, however it ends.
/// </summary>
public abstract class HandheldAction : Conditional, IDescription
{
	/// <summary>
	/// Whether a press during another action may wait in the controller's queue for this one.
	/// </summary>
	public bool isQueueable = true;

	public event Action<HandheldAction> actionStoppedEvent;

	private bool _isPlaying;

	public bool isPlaying
	{
		get
		{
			return _isPlaying;
		}
	}

	/// <summary>
	/// A press while this action plays. True means the action used the press, for example to
	/// chain a combo; this base never does.
	/// </summary>
	public virtual bool ActionInputPressed()
	{
		return false;
	}

	/// <summary>
	/// Starts the action if its conditions pass. onStopped is subscribed to actionStoppedEvent
	/// before the action starts, so it hears a stop that happens at once.
	/// </summary>
	public bool ActionInputPressed(Action<HandheldAction> onStopped)
	{
		if (_isPlaying || !CheckConditions())
		{
			return false;
		}

		if (onStopped != null)
		{
			actionStoppedEvent += onStopped;
		}

		_isPlaying = true;
		OnStartAction();

		return true;
	}

	public virtual void ActionInputReleased()
	{

	}

	/// <summary>
	/// Cuts the action short; the stopped event is raised before this returns.
	/// </summary>
	public void InterruptAction()
	{
		if (_isPlaying)
		{
			OnInterruptAction();
			ActionStopped();
		}
	}

	/// <summary>
	/// Ends the action normally; the stopped event is raised before this returns.
	/// </summary>
	public void StopAction()
	{
		if (_isPlaying)
		{
			OnStopAction();
			ActionStopped();
		}
	}

	/// <summary>
	/// Marks the action as stopped and tells the listeners. isPlaying is cleared first, so a
	/// listener may start this action again at once.
	/// </summary>
	protected void ActionStopped()
	{
		if (!_isPlaying)
		{
			return;
		}

		_isPlaying = false;

		if (actionStoppedEvent != null)
		{
			actionStoppedEvent(this);
		}
	}

	protected virtual void OnStartAction()
	{

	}

	protected virtual void OnInterruptAction()
	{

	}

	protected virtual void OnStopAction()
	{

	}

	#region IDescription implementation

	public virtual string description
	{
		get
		{
			return string.Empty;
		}
	}

	Transform IDescription.transform
	{
		get
		{
			return transform;
		}
	}

	#endregion
}
