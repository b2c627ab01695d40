using UnityEngine;

/// <summary>
/// A GUIObject that, with the GUIObjects under it, sits faded out until poked: a poke shows it at
/// full alpha, and once visibleTime passes without another poke it fades back out over fadeTime.
/// </summary>
public class GUIFader : GUIObject
{
	public float visibleTime = 3f;
	public float fadeTime = 1f;
	[Range(0, 1)]
	public float fadedAlpha = 0f;

	GUIObject[] _guiObjects;
	float[] _textureAlphas;
	float[] _textAlphas;
	float _lastPokeTime = Mathf.NegativeInfinity;
	float _alpha = -1f;

	public void Poke()
	{
		_lastPokeTime = Time.time;
	}

	protected override void OnStart()
	{
		base.OnStart();

		// The alphas set in the inspector are the full alphas the fade scales.
		_guiObjects = GetComponentsInChildren<GUIObject>(true);
		_textureAlphas = new float[_guiObjects.Length];
		_textAlphas = new float[_guiObjects.Length];
		for(int i = 0; i < _guiObjects.Length; i++)
		{
			_textureAlphas[i] = _guiObjects[i].appearance.textureColor.a;
			_textAlphas[i] = _guiObjects[i].textAlpha;
		}
	}

	void Update()
	{
		float t = (Time.time - _lastPokeTime - visibleTime) / fadeTime;
		float alpha = Mathf.Lerp(1f, fadedAlpha, t);

		// Only a change is written, so once settled other scripts may set the colors freely.
		if(alpha != _alpha)
		{
			_alpha = alpha;
			for(int i = 0; i < _guiObjects.Length; i++)
			{
				if(_guiObjects[i])
				{
					Color c = _guiObjects[i].appearance.textureColor;
					c.a = _textureAlphas[i] * alpha;
					_guiObjects[i].appearance.textureColor = c;
					_guiObjects[i].textAlpha = _textAlphas[i] * alpha;
				}
			}
		}
	}
}
