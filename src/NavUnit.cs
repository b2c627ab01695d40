using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(AIMovement))]
public class NavUnit : MonoBehaviour {

	public NavGrid navGrid;

	public float stopShortDistance = 1f;
	float _sqrStopShortDistance = 0;

	public bool showDebugPathMarkers;
	public GameObject pathMarker;

	Vector3 _lastTargetPosition = Vector3.zero;
	Vector3 _targetPosition = Vector3.zero;

	bool _navigationEnabled = true;

	public List<Vector3> route = new List<Vector3>();

	// The AI Movement that controls actually walking to points on the route.
	AIMovement _movement;

	int _routePos;

	List<GameObject> _markerObjects = new List<GameObject>();


	Action<bool> _setTargetCallback;

	public event Action<bool> foundPathEvent;

	Transform pathMarkerFolder;


	public void GoTo(Vector3 target) {
		targetPosition = target;
	}

	public void GoTo(Vector3 target, Action<bool> callback) {
		setTargetCallback = callback;
		// A callback awaits a new search, even to the target last reached.
		_lastTargetPosition = Vector3.zero;
		GoTo(target);
	}



	/// <summary>
	/// A zero target means "no target"; Update ignores it. The last target is forgotten too, so a
	/// later GoTo to the same place seeks a path again.
	/// </summary>
	public void Stop() {
		targetPosition = Vector3.zero;
		_lastTargetPosition = Vector3.zero;
		_movement.StopMoving();
	}

	/// <summary>
	/// Advances along the route until it runs out or the unit is within stopShortDistance of the
	/// target, then reports success.
	/// </summary>
	public void OnReachRoutePos() {
		
		routePos++;
		
		if(routePos < route.Count && CloseEnoughToEnd() == false) {
			_movement.MoveTo(route[routePos], OnReachRoutePos);
		}
		else {
			_movement.StopMoving();
			CallCallback(true);
		}
	}


	public void Disable() {
		_navigationEnabled = false;
	}

	public void DoesPathExist(Vector3 target, Action<bool> callback) {

		navGrid.SeekPath(transform.GetVirtualPosition(), target, delegate(IEnumerable<Vector3> path) {
			if(path == null) {
				callback(false);
			}
			else {
				callback(true);
			}
		});
	}



	void Start() {

		// If this object isn't on an island, disable navigation
		if(!IslandPlacement.instance) {
			print ("no island placement script. Disabling NavUnit");
			enabled = false;
			return;
		}
		
		var generator = IslandPlacement.instance.GetGeneratorAtVirtual(transform.GetVirtualPosition());
		if(generator && generator.terrainTransform) {
			navGrid = generator.terrainTransform.GetComponent<NavGrid>();
		}

		if(!navGrid) {
			Debug.LogError("NavUnit (" + name + ") needs a reference to a nav grid. Disabling script");
			enabled = false;
		}

		_movement = GetComponent<AIMovement>();

		_sqrStopShortDistance = stopShortDistance * stopShortDistance;
	}
	
	void Update() {

		if(targetPosition == Vector3.zero || !navGrid || !navGrid.isGridBuilt) {
			return;
		}

		// A new path is requested only when the target changes, not every frame.
		if(_lastTargetPosition != targetPosition) {
			_lastTargetPosition = targetPosition;

			SeekPath();
		}


	}

	void SeekPath() {

		if(!_navigationEnabled) {
			return;
		}

		var startPos = transform.GetVirtualPosition();

		navGrid.SeekPath(startPos, targetPosition, delegate(IEnumerable<Vector3> path) {

			if(path == null) {
				if(foundPathEvent != null) {
					foundPathEvent(false);
				}
				Stop();
				CallCallback(false);
				return;
			}

			route.Clear();
			route.AddRange(path);
			
			// OnReachRoutePos below steps on to the first point to walk to.
			routePos = -1;

			// Skips the first route point, a virtual one, when the unit already stands within reach
			// of it.
			if(transform && _movement && transform.TargetWithinXZRadius(VirtualPosition.VirtualToWorld(route[0]), _movement.reach)) {
				routePos++;
			}

			if(showDebugPathMarkers) {
				AddDebugPathMarkers(path);
			}

			if(foundPathEvent != null) {
				foundPathEvent(true);
			}

			OnReachRoutePos();

		});
	}

	float DistanceToNextRoutePos() {
		var targetPos = new Vector2(route[routePos].x, route[routePos].z);
		var sourcePos = new Vector2(transform.position.x, transform.position.z);
		return Vector2.Distance(targetPos, sourcePos);
	}

	float SqrDistanceToNextRoutePos() {
		var targetPos = new Vector2(route[routePos].x, route[routePos].z);
		var sourcePos = new Vector2(transform.position.x, transform.position.z);
		return Vector2.SqrMagnitude(targetPos - sourcePos);
	}

	void AddDebugPathMarkers(IEnumerable<Vector3> path) {
		if(!pathMarkerFolder) {
			var folder = new GameObject("Path Markers");
			pathMarkerFolder = folder.transform;
		}

		foreach(var marker in _markerObjects.ToArray()) {
			Destroy(marker);
		}

		foreach(var point in path) {
			var markerObject = Instantiate(pathMarker, point, Quaternion.identity) as GameObject;

			markerObject.transform.parent = pathMarkerFolder;

			_markerObjects.Add(markerObject);
		}
	}
	
	public int routePos 
	{
		get {
			return _routePos;
		}
		set {
			_routePos = value;
		}
	}

	
	public Vector3 targetPosition {
		get {
			return _targetPosition;
		}
		set {
			_targetPosition = value;
		}
	}

	void CallCallback(bool success) {

		// Some AI Behaviours don't need a callback
		if(setTargetCallback != null) {

			// make a copy of the callback so that it can get overwritten by OnReachRoutePos
			var callback = setTargetCallback.Clone() as Action<bool>;

			setTargetCallback = null;

			callback(success);
		}

	}

	Action<bool> setTargetCallback {
		get {
			return _setTargetCallback;
		}
		set {
			// Replacing a pending callback first tells the old one its navigation failed.
			if(value != null && _setTargetCallback != null) {
				_setTargetCallback(false);
			}
			_setTargetCallback = value;
		}
	}

	bool CloseEnoughToEnd() {
		if((targetPosition.ToVector2() - transform.GetVirtualPosition().ToVector2()).sqrMagnitude < _sqrStopShortDistance) {
			return true;
		}

		return false;
	}
}
