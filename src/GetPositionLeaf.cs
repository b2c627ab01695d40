/*
 * Holds a position for other leaves to read and notifies observers when it changes. Setting it to
 * Vector3.zero updates the value without a notification.
 */
using UnityEngine;
using BTree;

public class GetPositionLeaf : Behavior, IPosition
{
	public Observer<Vector3> onUpdatePositionObserver = new Observer<Vector3>();

	Vector3 _position = Vector3.zero;

	public Vector3 GetPosition()
	{
		return _position;
	}

	public Vector3 virtualPosition
	{
		get
		{
			return _position;
		}

		set
		{
			var oldPos = _position;
			_position = value;

			if (_position != oldPos && _position != Vector3.zero) {
				onUpdatePositionObserver.Notify(_position);
			}
		}
	}

	public virtual Vector3 position
	{
		get
		{
			return  virtualPosition;
		}
	}
}
