using UnityEngine;

/// <summary>
/// The icon of the effect on this object. While the effect is applied, the icon is registered with
/// the nearest EffectIconDetailsGroup above it, such as the one on the unit that the effect sits on.
/// </summary>
public class EffectIconDetails : MonoBehaviour
{
	public Texture icon;

	private Effect _effect;
	private EffectIconDetailsGroup _group;

	private void Awake()
	{
		_effect = GetComponent<Effect>();
		if (_effect)
		{
			_effect.appliedStateChangedEvent += OnAppliedStateChanged;
		}
	}

	private void OnDestroy()
	{
		if (_effect)
		{
			_effect.appliedStateChangedEvent -= OnAppliedStateChanged;
		}

		Unregister();
	}

	private void OnAppliedStateChanged(bool isApplied)
	{
		if (isApplied)
		{
			if (!_group)
			{
				_group = transform.GetComponentInAncestors<EffectIconDetailsGroup>();
				if (_group)
				{
					_group.Register(this);
				}
			}
		}
		else
		{
			Unregister();
		}
	}

	private void Unregister()
	{
		if (_group)
		{
			_group.Unregister(this);
			_group = null;
		}
	}
}
