using UnityEngine;

/// <summary>
/// Draws this object's LineRenderer as a curve from firstEnd to secondEnd each frame. Each end's
/// tightness runs from 0, where the line leaves that end hanging straight down and sags, to 1,
/// where it heads straight for the other end.
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class LineRendererUpdater : MonoBehaviour
{
	public Transform firstEnd;
	/// <summary>
	/// This transform when not set.
	/// </summary>
	public Transform secondEnd;
	public int vertexCount = 12;

	[Range(0, 1)]
	public float firstTightness = 1f;
	[Range(0, 1)]
	public float secondTightness = 1f;

	LineRenderer _line;

	void Start()
	{
		_line = GetComponent<LineRenderer>();
		_line.useWorldSpace = true;
		_line.SetVertexCount(vertexCount);

		if(!secondEnd)
		{
			secondEnd = transform;
		}
	}

	void LateUpdate()
	{
		if(!firstEnd)
		{
			return;
		}

		Vector3 start = firstEnd.position;
		Vector3 end = secondEnd.position;

		// A cubic Bezier: each control point lies a third of the way along the line when that end
		// is tight, and the same distance straight below the end when it is slack.
		Vector3 third = (end - start) / 3f;
		Vector3 drop = Vector3.down * third.magnitude;
		Vector3 control1 = Vector3.Lerp(start + drop, start + third, firstTightness);
		Vector3 control2 = Vector3.Lerp(end + drop, end - third, secondTightness);

		for(int i = 0; i < vertexCount; i++)
		{
			float t = (float)i / (vertexCount - 1);
			float u = 1f - t;
			Vector3 point = u * u * u * start
				+ 3f * u * u * t * control1
				+ 3f * u * t * t * control2
				+ t * t * t * end;
			_line.SetPosition(i, point);
		}
	}
}
