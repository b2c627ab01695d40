/*
 * Handlers are kept as multicast delegates in three tables keyed by action: Down and Up share one
 * signature and pressType picks the table, while axis handlers always go to their own table. The
 * first Register creates a GameObject carrying InputMasterUpdater and keeps it across scene loads.
 * Poll and OnLevelLoaded are internal and are called from outside this class. Muting is checked
 * per action inside Poll, and OnLevelLoaded resets it and prunes the tables.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Routes input actions to registered handlers. Each frame it polls every action from the Input
/// button (Down, Up) or axis (Axis) of the same name. Handlers whose object was destroyed are
/// skipped; muted actions call nothing until they are unmuted or the next scene load.
/// </summary>
public static class InputMaster
{
	static Dictionary<InputActionType, Action> _down = new Dictionary<InputActionType, Action>();
	static Dictionary<InputActionType, Action> _up = new Dictionary<InputActionType, Action>();
	static Dictionary<InputActionType, Action<float>> _axis = new Dictionary<InputActionType, Action<float>>();
	static HashSet<InputActionType> _muted = new HashSet<InputActionType>();
	static bool _allMuted;
	static InputMasterUpdater _updater;

	public static bool allMuted
	{
		get { return _allMuted; }
	}

	public static void Register(InputActionType action, Action handler)
	{
		Register(action, KeyPressType.Down, handler);
	}

	public static void Register(InputActionType action, KeyPressType pressType, Action handler)
	{
		EnsureUpdater();
		// Any press type other than Up goes to the Down table.
		var table = pressType == KeyPressType.Up ? _up : _down;
		Action current;
		table.TryGetValue(action, out current);
		// A missing entry gives null, and null + handler is just the handler; registering the same
		// handler twice makes it run twice per press.
		table[action] = current + handler;
	}

	/// <summary>
	/// pressType is not used here; axis handlers are polled every frame whatever it is.
	/// </summary>
	public static void Register(InputActionType action, KeyPressType pressType, Action<float> handler)
	{
		EnsureUpdater();
		Action<float> current;
		_axis.TryGetValue(action, out current);
		_axis[action] = current + handler;
	}

	public static void Unregister(InputActionType action, Action handler)
	{
		Unregister(action, KeyPressType.Down, handler);
	}

	public static void Unregister(InputActionType action, KeyPressType pressType, Action handler)
	{
		var table = pressType == KeyPressType.Up ? _up : _down;
		Action current;
		if(table.TryGetValue(action, out current))
		{
			// Subtraction removes the last matching entry only; removing the final one leaves
			// null, which Poll skips.
			table[action] = current - handler;
		}
	}

	public static void Unregister(InputActionType action, KeyPressType pressType, Action<float> handler)
	{
		Action<float> current;
		if(_axis.TryGetValue(action, out current))
		{
			_axis[action] = current - handler;
		}
	}

	public static void Mute(InputActionType action)
	{
		_muted.Add(action);
	}

	public static void MuteAll()
	{
		_allMuted = true;
	}

	public static void UnmuteAll()
	{
		_allMuted = false;
	}

	static void EnsureUpdater()
	{
		// Unity's overloaded bool test treats a destroyed updater as missing, so a new one is
		// made.
		if(!_updater)
		{
			var go = new GameObject("InputMaster");
			UnityEngine.Object.DontDestroyOnLoad(go);
			_updater = go.AddComponent<InputMasterUpdater>();
		}
	}

	static bool Live(Delegate handler)
	{
		// A static method (null Target) or a plain C# target always counts as live; a Unity object
		// target counts as live until it is destroyed, through Unity's overloaded != null.
		return !(handler.Target is UnityEngine.Object o) || o != null;
	}

	internal static void Poll()
	{
		foreach(InputActionType action in Enum.GetValues(typeof(InputActionType)))
		{
			// None, global muting and per-action muting are checked before any Input call, so an
			// action is only looked up while it is unmuted and has handlers.
			if(action == InputActionType.None || _allMuted || _muted.Contains(action))
			{
				continue;
			}
			string name = action.ToString();
			Action handlers;
			// The button name is the enum name, so each action with Down or Up handlers needs a
			// matching Input button.
			if(_down.TryGetValue(action, out handlers) && handlers != null && Input.GetButtonDown(name))
			{
				// GetInvocationList returns a snapshot, so handlers registered or removed during
				// dispatch don't change this frame's calls.
				foreach(Action a in handlers.GetInvocationList())
				{
					if(Live(a)) a();
				}
			}
			if(_up.TryGetValue(action, out handlers) && handlers != null && Input.GetButtonUp(name))
			{
				foreach(Action a in handlers.GetInvocationList())
				{
					if(Live(a)) a();
				}
			}
			Action<float> axisHandlers;
			if(_axis.TryGetValue(action, out axisHandlers) && axisHandlers != null)
			{
				// Axis handlers are called every frame, including when the value is 0.
				float value = Input.GetAxis(name);
				foreach(Action<float> a in axisHandlers.GetInvocationList())
				{
					if(Live(a)) a(value);
				}
			}
		}
	}

	/// <summary>
	/// A new scene starts with nothing muted and without the handlers of destroyed objects.
	/// </summary>
	internal static void OnLevelLoaded()
	{
		_allMuted = false;
		_muted.Clear();
		foreach(var table in new[] { _down, _up })
		{
			foreach(InputActionType key in new List<InputActionType>(table.Keys))
			{
				table[key] = Prune(table[key]);
			}
		}
		foreach(InputActionType key in new List<InputActionType>(_axis.Keys))
		{
			_axis[key] = Prune(_axis[key]);
		}
	}

	/// <summary>
	/// Rebuilds the chain from its live entries only: with three handlers whose middle target was
	/// destroyed, two remain; if none is live, the result is null.
	/// </summary>
	static T Prune<T>(T handlers) where T : Delegate
	{
		if(handlers == null)
		{
			return null;
		}
		Delegate result = null;
		foreach(Delegate d in handlers.GetInvocationList())
		{
			if(Live(d)) result = Delegate.Combine(result, d);
		}
		return (T)result;
	}
}
