using UnityEngine;

/// <summary>
/// Switches the main camera between forward and deferred-lighting rendering according to the
/// forwardRendering option. It applies this at start and on every options update.
/// </summary>
public class ForwardRenderingOption : MonoBehaviour {

			
	/// <summary>
	/// Camera.main is looked up on every call, so a camera tagged MainCamera has to exist whenever
	/// the options change.
	/// </summary>
	void SetForwardRendering(bool forwardRendering){
		if (forwardRendering)
		{
			Camera.main.renderingPath = RenderingPath.Forward;
		}
		else
		{
			Camera.main.renderingPath = RenderingPath.DeferredLighting;
		}
	}
	
	
		void updateGraphics ()
	{
			SetForwardRendering(GameOptionsMaster.instance.forwardRendering);
	}

		void Start ()
		{
			SetForwardRendering(GameOptionsMaster.instance.forwardRendering);
			GameOptionsMaster.instance.onOptionsUpdated += updateGraphics;
		}

		void OnDestroy ()
		{
			GameOptionsMaster.instance.onOptionsUpdated -= updateGraphics;
		}
}
