using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// This is a small class that moves and/or rotates an object
/// (to be very simply stated).
/// </summary>
public class GhettoAnimator : MonoBehaviour {


	Vector3 _targetPos;
	Vector3 _targetRot;

	float _posDuration;
	float _rotDuration;

	Action _moveCallback;
	Action _rotateCallback;

	//Move towards a new position
	public void Move(Vector3 newPosition, float duration) {
		Move (newPosition, duration, null);
	}
	/// <summary>
	/// A pending completion callback fires immediately when a new move replaces it, so callers are
	/// always notified even when interrupted.
	/// </summary>
	public void Move(Vector3 newPosition, float duration, Action onComplete) {
		if(_moveCallback != null) {
			Action callback = _moveCallback;
			_moveCallback = null;
			callback();
		}
		_moveCallback = onComplete;

		_targetPos = newPosition;
		_posDuration = duration;
		// String-based StopCoroutine only works because the coroutine is started by the same
		// string name.
		StopCoroutine("MoveCoroutine");
		StartCoroutine("MoveCoroutine");
	}

	//Rotate towards a new Euler rotation
	public void Rotate(Vector3 newRotation, float duration) {
		Rotate (newRotation, duration, null);
	}
	public void Rotate(Vector3 newRotation, float duration, Action onComplete) {
		if(_rotateCallback != null) {
			Action callback = _rotateCallback;
			_rotateCallback = null;
			callback();
		}

		_rotateCallback = onComplete;

		_targetRot = newRotation;
		_rotDuration = duration;
		StopCoroutine("RotateCoroutine");
		StartCoroutine("RotateCoroutine");

	}

	public void Stop() {
		StopRotation();
		StopMove();
	}

	/// <summary>
	/// Stopping clears the callback without calling it, unlike replacing a move.
	/// </summary>
	public void StopRotation() {
		StopCoroutine("RotateCoroutine");
		_rotateCallback = null;
	}

	public void StopMove() {
		StopCoroutine("MoveCoroutine");
		_moveCallback = null;
	}

	public void RemoveCallback(Action callback) {
		if(_moveCallback == callback) {
			_moveCallback = null;
		}
		if(_rotateCallback == callback) {
			_rotateCallback = null;
		}
	}

	IEnumerator MoveCoroutine() {
		Vector3 targetPos = _targetPos;
		float duration = _posDuration;

		// A zero duration makes deltaTime/0 infinite, so t jumps past 1 and the target is reached
		// on the first frame.
		if(duration <= 0f) {
			//we're on 0, so let's just cheat it
			duration = 0f;
		}

		Vector3 originalPos = transform.localPosition;
		float t = 0f;
		while(t < 1f) {
			// A newer Move with a different target ends this loop without running the callback.
			if(targetPos != _targetPos) { //our target pos has changed
				yield break;
			}

			// t may overshoot 1; SmoothStep clamps it, so the final frame lands exactly on the
			// target.
			t += Time.deltaTime/duration;

			transform.localPosition = Vector3.Lerp(originalPos, targetPos, Mathf.SmoothStep(0f, 1f, t));
			yield return null;
		}

		// Cleared before the call, so a callback that chains another Move keeps the new callback.
		if(_moveCallback != null) {
			Action callback = _moveCallback;
			_moveCallback = null;
			callback();
		}
	}

	IEnumerator RotateCoroutine() {
		// The target is read once at start, unlike the move loop, which watches for target
		// changes.
		Quaternion targetRot = Quaternion.Euler(_targetRot);
		Quaternion originalRot = transform.localRotation;

		float duration = _rotDuration;
		if(duration <= 0f) {
			duration = 0f;
		}

		float t = 0f;
		while(t < 1f) {
			t += Time.deltaTime/duration;

			transform.localRotation= Quaternion.Slerp(originalRot, targetRot, Mathf.SmoothStep(0f, 1f, t));
			yield return null;
		}

		// Cleared before the call, so a callback that chains another Rotate keeps the new callback.
		if(_rotateCallback != null) {
			Action callback = _rotateCallback;
			_rotateCallback = null;
			callback();
		}

	}

}
