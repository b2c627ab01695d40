using UnityEngine;

/// <summary>
/// Enables the tonemapper when the hdr option is on and disables it when it is off. It applies this
/// at start and after every options update.
/// </summary>
public class HDROption : MonoBehaviour
{

	public Tonemapping tonemapper;
	
	public void SetOption(bool hdr){
		if (hdr)
		{
			tonemapper.enabled = true;
		}
		else
		{
			tonemapper.enabled = false;
		}
	}

		void updateGraphics ()
	{
			SetOption(GameOptionsMaster.instance.hdr);
	}

		void Start ()
		{
			SetOption(GameOptionsMaster.instance.hdr);
			GameOptionsMaster.instance.onOptionsUpdated += updateGraphics;
		}

		void OnDestroy ()
		{
			GameOptionsMaster.instance.onOptionsUpdated -= updateGraphics;
		}
}
