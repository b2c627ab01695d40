using UnityEngine;
using System;

/// <summary>
/// Countdown driven by TimeMaster.deltaTime that can be paused, persisted to PlayerPrefs under a
/// caller-chosen prefix, and optionally keeps running after it ends.
/// </summary>
public class WorldTimer : MonoBehaviour {
	public System.Action onTimerEnd;

	// Private properties
	private bool _isDone;
	private bool _onTimerEndCalled;
	private bool _isInitialized;
	private bool _isPaused;
	private float _percentComplete;
	private TimeObject _duration = new TimeObject(0,0,24,0,0);
	private TimeObject _elapsedTime = new TimeObject(0);
	private bool _stopOnFinish = true;
	
	// Public properties
	/// <summary>
	/// The total length of time
	/// </summary>
	public TimeObject duration {
		get {
			return _duration;
		}
		
		// Only primaryTime is copied into the existing object, so callers holding the duration
		// reference see the change; negative values clamp to 0.
		set {
			if (value.primaryTime < 0) {
				_duration.primaryTime = 0;
			} else {
				_duration.primaryTime = value.primaryTime;
			}
		}
	}
	
	/// <summary>
	/// The amount of time has passed
	/// </summary>
	public TimeObject elapsedTime {
		get {
			return _elapsedTime;
		}
		
		set {
			_elapsedTime.primaryTime = value.primaryTime;
		}
	}
	
	/// <summary>
	/// Whether or not the timer has finished
	/// </summary>
	public bool isDone {
		get {
			return _isDone;
		}
	}
	
	public bool isInitialized {
		get {
			return _isInitialized;
		}
	}
	
	/// <summary>
	/// Whether or not the timer is paused
	/// </summary>
	public bool paused {
		get {
			return _isPaused;
		}
		
		set {
			_isPaused = value;
		}
	}
	
	public bool stopOnFinish {
		get {
			return _stopOnFinish;
		}
		
		set {
			_stopOnFinish = value;
		}
	}
	
	/// <summary>
	/// Returns the percentage that the clock has completed with a value from 0 to 1
	/// </summary>
	public float percentComplete {
		get {
			return _percentComplete;
		}
	}
	
	/// <summary>
	/// Initializes the timer with its current duration and keeps it running after it finishes
	/// </summary>
	public void InitTimer() {
		// Unlike the other overloads, this one leaves the duration unchanged and clears
		// stopOnFinish, so the timer never marks itself done.
		_stopOnFinish = false;
		OnInitTimer();
	}
	
	/// <summary>
	/// This creates the new timer
	/// </summary>
	/// <param name="timeDuration">
	/// The duration that the new timer should be set to. May be set to a new TimeObject or any recognized data type
	/// </param>
	public void InitTimer(TimeObject timeDuration) {
		_duration.primaryTime = timeDuration.primaryTime;
		OnInitTimer();
	}
	
	/// <summary>
	/// This creates the new timer
	/// </summary>
	/// <param name="timeDuration">
	/// The duration that the new timer should be set to. May be set to a new TimeObject or any recognized data type
	/// </param>
	public void InitTimer(int timeDuration) {
		_duration.primaryTime = timeDuration;
		OnInitTimer();
	}
	
	/// <summary>
	/// This creates the new timer
	/// </summary>
	/// <param name="timeDuration">
	/// The duration that the new timer should be set to. May be set to a new TimeObject or any recognized data type
	/// </param>
	public void InitTimer(long timeDuration) {
		_duration.primaryTime = timeDuration;
		OnInitTimer();
	}
	
	/// <summary>
	/// This creates the new timer
	/// </summary>
	/// <param name="timeDuration">
	/// The duration that the new timer should be set to. May be set to a new TimeObject or any recognized data type
	/// </param>
	public void InitTimer(float timeDuration) {
		_duration.primaryTime = timeDuration;
		OnInitTimer();
	}
	
	/// <summary>
	/// This creates the new timer
	/// </summary>
	/// <param name="timeDuration">
	/// The duration that the new timer should be set to. May be set to a new TimeObject or any recognized data type
	/// </param>
	public void InitTimer(double timeDuration) {
		_duration.primaryTime = timeDuration;
		OnInitTimer();
	}
	
	/// <summary>
	/// This resets the timer to 0 and sets the status to not finished
	/// </summary>
	public void ResetTimer() {
		// Also clears nothing about the end callback; _onTimerEndCalled resets on the next Update
		// where percent drops below 1.
		_elapsedTime.primaryTime = new TimeObject(0).primaryTime;
		_isDone = false;
	}

	/// <summary>
	/// Retrieves the amount of remaining time
	/// </summary>
	public TimeObject GetTimeLeft() {
		// Can go negative once elapsed passes duration, which happens when stopOnFinish is false.
		return new TimeObject(_duration.primaryTime - _elapsedTime.primaryTime);
	}

	/// <summary>
	/// Writes the flags as 0 or 1 ints; _onTimerEndCalled and _stopOnFinish are not saved, so they
	/// take their defaults after a load.
	/// </summary>
	public void Save(string prefix) {
		PlayerPrefs.SetInt (prefix + "isDone", Convert.ToInt32(_isDone));
		PlayerPrefs.SetInt (prefix + "isInitialized", Convert.ToInt32(_isInitialized));
		PlayerPrefs.SetInt (prefix + "isPaused", Convert.ToInt32(_isPaused));
		PlayerPrefs.SetFloat (prefix + "percentComplete", _percentComplete);

		_duration.Save(prefix + "duration");
		_elapsedTime.Save(prefix + "elapsedTime");
	}

	public void Load(string prefix) {
		// The isDone key acts as the marker for the whole save, so a missing prefix leaves every
		// field untouched.
		if (PlayerPrefs.HasKey(prefix + "isDone")) {
			_isDone = PlayerPrefs.GetInt(prefix + "isDone") != 0;
			_isInitialized = PlayerPrefs.GetInt(prefix + "isInitialized") != 0;
			_isPaused = PlayerPrefs.GetInt(prefix + "isPaused") != 0;
			_percentComplete = PlayerPrefs.GetFloat(prefix + "percentComplete");	
			
			_duration.Load(prefix + "duration");		
			_elapsedTime.Load(prefix + "elapsedTime");
		}
	}

	public void DeleteSave(string prefix) {
		PlayerPrefs.DeleteKey (prefix + "isDone");
		PlayerPrefs.DeleteKey (prefix + "isInitialized");
		PlayerPrefs.DeleteKey (prefix + "isPaused");
		PlayerPrefs.DeleteKey (prefix + "percentComplete");

		_duration.DeleteSave(prefix + "duration");
		_elapsedTime.DeleteSave(prefix + "elapsedTime");
	}
	
	// MonoBehaviour time!
	void Start() {
		OnInitTimer();
	}
	
	void Update() {
		if (!_isDone && !_isPaused) {
			// Elapsed keeps accumulating past the duration when the timer is not stopped on
			// finish.
			_elapsedTime.primaryTime += TimeMaster.deltaTime.primaryTime;
			// A zero duration gives a division by zero; the clamp keeps the result in 0..1, for
			// example elapsed 30 of 24 gives 1.
			_percentComplete = Mathf.Clamp((float)(_elapsedTime.primaryTime/_duration.primaryTime), 0, 1);
			if (_percentComplete >= 1) {
				// The end callback fires once per crossing of 100%, not every frame while at 100%.
				if (!_onTimerEndCalled) {
					// The called flag is only set when a handler exists, so a handler added later
					// still fires.
					if (onTimerEnd != null) {
						onTimerEnd();
						_onTimerEndCalled = true;
					}
				}
			} else {
				_onTimerEndCalled = false;
			}
		}
	}
	
	void OnInitTimer() {
		// Removing first stops TimerEnd being subscribed twice when Start and an InitTimer overload
		// both run, and still subscribes it when Load has restored an initialized flag.
		_isInitialized = true;
		onTimerEnd -= TimerEnd;
		onTimerEnd += TimerEnd;
	}
	
	private void TimerEnd() {
		if (_stopOnFinish) {
			_isDone = true;
		}
	}
}
