using UnityEngine;

/// <summary>
/// A bar that fills from the left: the object's texture is drawn percent of its full width. The
/// full width is the pixel inset's width when percent is first set, or at Start, where a bar not
/// yet set is drawn empty.
/// </summary>
public class GUIProgressBar : GUIObject
{
	private float _percent = 0f;
	private float _fullWidth = -1f;

	/// <summary>
	/// 0 is empty and 1 full; values outside are clamped.
	/// </summary>
	public float percent
	{
		get
		{
			return _percent;
		}
		set
		{
			if (_fullWidth < 0f)
			{
				_fullWidth = position.pixelInset.width;
			}

			_percent = Mathf.Clamp01(value);
			position.pixelInset.width = _fullWidth * _percent;
		}
	}

	protected override void OnStart()
	{
		if (_fullWidth < 0f)
		{
			percent = _percent;
		}
	}
}
