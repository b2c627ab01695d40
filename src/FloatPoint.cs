using UnityEngine;

/// <summary>
/// A point on a floating body. The nearest FloatPointMaster on this object or above it pushes the
/// body up at this point while it is under the ocean surface, and drags it as the point moves
/// forward through the water.
/// </summary>
public class FloatPoint : MonoBehaviour
{
	public float floatScalar = 1.0f;
	public float dragScalar = 1.0f;

	/// <summary>
	/// Virtual position at the last physics step, so a world shift does not read as movement.
	/// </summary>
	Vector3 _lastPos;

	void Start()
	{
		_lastPos = VirtualPosition.WorldToVirtual(transform);

		for (Transform t = transform; t; t = t.parent)
		{
			FloatPointMaster master = t.GetComponent<FloatPointMaster>();
			if (master)
			{
				master.RegisterFloatPoint(this);
				break;
			}
		}
	}

	/// <summary>
	/// Movement since the last step, taken along this point's forward axis only: its square,
	/// pointing backward. Backward or sideways movement gives no drag.
	/// </summary>
	public Vector3 GetDragVector()
	{
		Vector3 delta = VirtualPosition.WorldToVirtual(transform) - _lastPos;

		float dot = Vector3.Dot(delta, transform.forward);
		if (dot <= 0)
			return Vector3.zero;

		Vector3 proj = Vector3.Project(delta, transform.forward);
		return -proj * proj.magnitude;
	}

	public void UpdateLastPosition()
	{
		_lastPos = VirtualPosition.WorldToVirtual(transform);
	}
}
