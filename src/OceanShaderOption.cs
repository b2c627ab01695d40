using UnityEngine;


/// <summary>
/// Swaps the renderer's material between the old and the new ocean material according to the
/// oldOceanGraphics option, at start and on every options update.
/// </summary>
public class OceanShaderOption : MonoBehaviour
{
		public Material oldOceanMat;
		public Material newOceanMat;
	
		void Start ()
		{
				ChangeOceanShader ();
				GameOptionsMaster.instance.onOptionsUpdated += ChangeOceanShader;
		}

		void OnDestroy ()
		{
				GameOptionsMaster.instance.onOptionsUpdated -= ChangeOceanShader;
		}
		
		void ChangeOceanShader ()
		{
				bool useSimpleOcean = GameOptionsMaster.instance.oldOceanGraphics;
			
				if (useSimpleOcean) {
						renderer.material = oldOceanMat;
				} else {
						renderer.material = newOceanMat;
				}
			
				// After the swap, any SetRenderQueue on the same object reapplies its values to
				// the new material.
				var setRenderQueue = GetComponent<SetRenderQueue> ();
				if (setRenderQueue) {
						setRenderQueue.SetValues ();
				}
		}
}
