using UnityEngine;

/// <summary>
/// Shortcuts to the objects that many scripts need. Each is looked up on first use and again
/// whenever the cached one has been destroyed, as after a scene load.
/// </summary>
public static class Framework
{
	static Camera _mainCamera;
	static Transform _playerTransform;
	static GameObject _playerGameObject;
	static PlayerMovement _playerMovement;

	public static Camera mainCamera
	{
		get
		{
			if(!_mainCamera)
			{
				_mainCamera = Camera.main;
			}
			return _mainCamera;
		}
	}

	public static Transform playerTransform
	{
		get
		{
			if(!_playerTransform && Player.instance)
			{
				_playerTransform = Player.instance.transform;
			}
			return _playerTransform;
		}
	}

	public static GameObject playerGameObject
	{
		get
		{
			if(!_playerGameObject && Player.instance)
			{
				_playerGameObject = Player.instance.gameObject;
			}
			return _playerGameObject;
		}
	}

	public static PlayerMovement playerMovement
	{
		get
		{
			if(!_playerMovement)
			{
				_playerMovement = PlayerMovement.instance;
			}
			return _playerMovement;
		}
	}
}
