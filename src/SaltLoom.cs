using UnityEngine;
using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Runs work off the main thread and hands results back to it. Unity objects may only be touched
/// on the main thread, so a worker passes its result on through QueueOnMainThread.
/// </summary>
public static class SaltLoom
{
	static readonly object _lock = new object();
	static List<KeyValuePair<int, Action>> _queue = new List<KeyValuePair<int, Action>>();
	static MainThreadDispatcher _dispatcher;
	static int _dispatches;
	static int _running;

	[ThreadStatic]
	static bool _isWorkerThread;

	/// <summary>
	/// Runs action on a worker thread; an exception it throws is logged.
	/// </summary>
	public static void RunAsync(Action action)
	{
		EnsureDispatcher();
		lock(_lock)
		{
			_running++;
		}
		ThreadPool.QueueUserWorkItem(state =>
		{
			_isWorkerThread = true;
			try
			{
				action();
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
			finally
			{
				_isWorkerThread = false;
				lock(_lock)
				{
					_running--;
					Monitor.PulseAll(_lock);
				}
			}
		});
	}

	/// <summary>
	/// Runs action on the main thread at the dispatcher's next update, never at once, even when called from the
	/// main thread. Actions run in the order they were queued.
	/// </summary>
	public static void QueueOnMainThread(Action action)
	{
		if(!_isWorkerThread)
		{
			EnsureDispatcher();
		}
		lock(_lock)
		{
			_queue.Add(new KeyValuePair<int, Action>(_dispatches, action));
		}
	}

	/// <summary>
	/// Called once a frame by the dispatcher: waits for the work running on worker threads, then
	/// runs every action queued before this call, so a worker's result arrives in the frame after its
	/// work started, whatever the machine's speed.
	/// </summary>
	internal static void RunQueued()
	{
		List<Action> due = new List<Action>();
		lock(_lock)
		{
			while(_running > 0)
			{
				Monitor.Wait(_lock);
			}
			int frame = ++_dispatches;
			List<KeyValuePair<int, Action>> waiting = new List<KeyValuePair<int, Action>>();
			foreach(KeyValuePair<int, Action> queued in _queue)
			{
				if(queued.Key < frame)
				{
					due.Add(queued.Value);
				}
				else
				{
					waiting.Add(queued);
				}
			}
			_queue = waiting;
		}
		foreach(Action action in due)
		{
			try
			{
				action();
			}
			catch(Exception e)
			{
				Debug.LogException(e);
			}
		}
	}

	/// <summary>
	/// The dispatcher outlives scene loads, so it goes only when everything is torn down; its waiting
	/// work goes with it.
	/// </summary>
	internal static void DispatcherDestroyed(MainThreadDispatcher dispatcher)
	{
		lock(_lock)
		{
			if(ReferenceEquals(_dispatcher, dispatcher))
			{
				_dispatcher = null;
				_queue.Clear();
			}
		}
	}

	// Main thread only: creating a GameObject is not allowed elsewhere.
	static void EnsureDispatcher()
	{
		if(!_dispatcher)
		{
			GameObject go = new GameObject("MainThreadDispatcher");
			UnityEngine.Object.DontDestroyOnLoad(go);
			_dispatcher = go.AddComponent<MainThreadDispatcher>();
		}
	}
}
