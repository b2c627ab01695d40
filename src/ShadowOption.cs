using UnityEngine;

/// <summary>
/// Applies the shadows and shadowResolution game options to QualitySettings, at start and on every
/// options update. updateGraphics stores _shadows before calling SetOption, because SetOption reads
/// that field rather than taking it as a parameter.
/// </summary>
public class ShadowOption : MonoBehaviour
{
	private bool _shadows;
	private int _shadowResolution;
	public float shadowDistance0 = 20.0f;
	public float shadowDistance1 = 100.0f;
	public float shadowDistance2 = 200.0f;
	
	void SetOption(int shadowResolution){
		if (_shadows)
		{
			// With shadows on, the distance follows the quality level. Level 0 uses 20, level 1
			// uses 100, and any higher level uses 200, using the default field values.
			switch(QualitySettings.GetQualityLevel ())
			{
				case 0:
				QualitySettings.shadowDistance = shadowDistance0;
				break;
				case 1:
				QualitySettings.shadowDistance = shadowDistance1;
				break;
				default:
				QualitySettings.shadowDistance = shadowDistance2;
				break;
			}
			
		}
		else
		{
			QualitySettings.shadowDistance = 0.0f;	
		}
		
		// A resolution of 0 gives 0 cascades and 1 gives 2. Any other value, negatives included,
		// gives 4.
		switch(shadowResolution){
			case 0:
			QualitySettings.shadowCascades = 0;
			break;
			case 1:
			QualitySettings.shadowCascades = 2;
			break;
			default:
			QualitySettings.shadowCascades = 4;
			break;
		}
	}
	
		void updateGraphics ()
		{
				_shadows = GameOptionsMaster.instance.shadows;
			SetOption(GameOptionsMaster.instance.shadowResolution);
		}
	
		void Start ()
		{
			updateGraphics();
			GameOptionsMaster.instance.onOptionsUpdated += updateGraphics;
		}

		void OnDestroy ()
		{
			GameOptionsMaster.instance.onOptionsUpdated -= updateGraphics;
		}
}
