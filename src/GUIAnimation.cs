/*
 * Slides a GUIObject between its starting position and an offset, forward on Play and backward on
 * Rewind. The offset comes from two curves scaled by xMovement and yMovement. Each call sets the
 * shared played state and starts a coroutine that remembers the state it began with. When a later
 * call flips that state, the older coroutine stops. Only a coroutine whose state still matches
 * raises animationCompleteEvent. Start must run before Play, because it caches the GUI component
 * and its initial position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// A class for simple motion based animations on UI (GUIObject) game objects.
[RequireComponent(typeof(GUIObject))]
public class GUIAnimation : MonoBehaviour {
	public float speed = 1f;
	public AnimationCurve xCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1, 1));
	public AnimationCurve yCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1, 1));
	public float xMovement;
	public float yMovement;

	public bool playSound = true;

	public event System.Action<bool> animationCompleteEvent;

	/// <summary>
	/// Occurs when Play is called.
	/// </summary>
	public event System.Action<GUIAnimation> playEvent;

	protected bool _playedState;

	protected GUIObject _gui;
	
	protected Vector2 _initialPos;

	// Use this for initialization
	protected virtual void Start () {
		_gui = GetComponent<GUIObject>();
		_initialPos = _gui.pos;
	}

	public virtual void Play() {
		PlaySound();
		_playedState = true;
		if (playEvent != null) {
			playEvent (this);
		}
		StartCoroutine(PlayCoroutine());
	}


	public virtual void Rewind() {
		PlaySound();
		_playedState = false;
		StartCoroutine(RewindCoroutine());
	}

	public void Toggle() {
		if (_playedState) {
			Rewind();
		}
		else {
			Play();
		}
	}

	public bool playedState {
		get {
			return _playedState;
		}
	}

	private IEnumerator PlayCoroutine() {
		// This is captured so that a later Play or Rewind that flips _playedState ends this loop
		// and suppresses its completion event.
		bool iPlayedState = _playedState;
		float t = 0f;
		while (t < 1) {
			if (_playedState != iPlayedState) {
				// another animation has playedState.
				break;
			}

			// At speed 1 the curve takes about one second and at speed 2 about half a second. t
			// can pass 1 on the final frame before the loop ends.
			t += Time.deltaTime*speed;
			float x = xCurve.Evaluate(t)*xMovement;
			float y = yCurve.Evaluate(t)*yMovement;
			Vector2 posMod = new Vector2(x, y);
			_gui.pos = _initialPos + posMod;

			yield return null;
		}

		if (animationCompleteEvent != null) {
			if (_playedState == iPlayedState) {
				animationCompleteEvent(iPlayedState);
			}
		}
	}
	
	private IEnumerator RewindCoroutine() {
		bool iPlayedState = _playedState;
		float t = 1f;
		while (t > 0) {
			if (_playedState != iPlayedState) {
				// another animation has playedState.
				break;
			}
			
			// This mirrors PlayCoroutine, stepping t down from 1 toward 0 so the GUI returns to
			// _initialPos plus the curves' start values.
			t -= Time.deltaTime*speed;
			float x = xCurve.Evaluate(t)*xMovement;
			float y = yCurve.Evaluate(t)*yMovement;
			Vector2 posMod = new Vector2(x, y);
			_gui.pos = _initialPos + posMod;
			
			yield return null;
		}
		
		if (animationCompleteEvent != null) {
			if (_playedState == iPlayedState) {
				animationCompleteEvent(iPlayedState);
			}
		}
	}


	private void PlaySound() {
        if (playSound && audio) {
            audio.Play();
        }
	}
}
