using UnityEngine;

/// <summary>
/// Tracks how deep this point is in the ocean each physics step. currentDepth is the surface height
/// above the point: positive under water, negative above it.
/// </summary>
public class FloatPoint2 : MonoBehaviour
{
	private bool _isUnderwater;
	private float _currentDepth;

	public bool isUnderwater
	{
		get { return _isUnderwater; }
	}

	public float currentDepth
	{
		get { return _currentDepth; }
	}

	void Start()
	{
		UpdateDepth();
	}

	void FixedUpdate()
	{
		UpdateDepth();
	}

	void UpdateDepth()
	{
		Vector3 pos = transform.position;
		float height = OceanMaster.HeightAtGlobalLoc(pos);
		_currentDepth = height - pos.y;
		// The same test as OceanMaster.IsLocUnderwater: at the surface counts as under.
		_isUnderwater = pos.y <= height;
	}
}
