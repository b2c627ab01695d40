/*
 * Slides a GUIObject between a home position and home plus offset, and shows or hides it. Start
 * hides it, and a coroutine waits one frame before taking the current pixel inset as home, moving
 * to home plus offset and closing. Open and Close do nothing before that; they take the current
 * inset as the start point and set a target, which resets slideTime to 0. Update then lerps toward
 * the target until slideTime reaches 1, and hides the object once a closing slide ends. Open sets
 * the input mode to Gui and Close sets it to Default.
 */
using UnityEngine;
using System.Collections;

public class AnimateGUIObject : MonoBehaviour {
	/// <summary>
	/// Shared by every instance; slideTime runs from 0 to 1, so at 5 a full slide takes about a
	/// fifth of a second.
	/// </summary>
	public static float slideSpeed = 5.0f;
	public Vector2 offset;

	private GUIObject _guiObject;
	private Vector2 _homePos;
	private Vector2 _targetPos;
	private Vector2 _lastPos;
	private float _slideTime = 1.0f;
	private bool _initialized;
	private bool _open;

	public Vector2 targetPos {
		get {
			return _targetPos;
		}

		set {
			_targetPos = value;
			slideTime = 0f;
		}
	}
	
	/// <summary>
	/// Capped at 1 so the lerp in Update stops exactly on the target.
	/// </summary>
	public float slideTime {
		get {
			return _slideTime;
		}
		
		set {
			if (value > 1.0f) {
				_slideTime = 1.0f;
			} else {
				_slideTime = value;
			}
		}
	}

	public bool isOpen {
		get {
			return _open;
		}
	}
	
	public void Open() {
		if (!_initialized)
			return;
		
		InputMode.mode = InputModeType.Gui;
		_lastPos = new Vector2(_guiObject.position.pixelInset.x, _guiObject.position.pixelInset.y);
		targetPos = _homePos;
		_guiObject.appearance.draw = true;
		_open = true;
	}
	
	public void Close() {
		if (!_initialized)
			return;
		
		InputMode.mode = InputModeType.Default; 
		_lastPos = new Vector2(_guiObject.position.pixelInset.x, _guiObject.position.pixelInset.y);
		targetPos = _homePos + offset;
		_open = false;
	}
	
	private void Start() {
		_guiObject = GetComponent<GUIObject>();
		_guiObject.appearance.draw = false;

		StartCoroutine( LateStart() );
	}
	
	private void Update() {
		if ( Input.GetMouseButtonDown( 1 ) ) {
		}

		if (slideTime < 1f)
		{
			slideTime += Time.deltaTime * slideSpeed;
			
			Vector2 pos = Vector2.Lerp(_lastPos, targetPos, slideTime);
			_guiObject.position.pixelInset.x = pos.x;
			_guiObject.position.pixelInset.y = pos.y;
		}
		else if (!_open)
		{
			_guiObject.appearance.draw = false;
		}
	}

	private void SetTargetPos() {
		_lastPos = new Vector2( _guiObject.position.pixelInset.x, _guiObject.position.pixelInset.y );
		if (targetPos == _homePos) {
			targetPos = _homePos + offset;
		} else {
			targetPos = _homePos;
		}
	}

	private IEnumerator LateStart() {
		yield return null;
		_homePos = new Vector2( _guiObject.position.pixelInset.x, _guiObject.position.pixelInset.y );

		Vector2 startPos = _homePos + offset;
		_guiObject.position.pixelInset.x = startPos.x;
		_guiObject.position.pixelInset.y = startPos.y;

		_initialized = true;
		Close();
	}
}
