using UnityEngine;

/// <summary>
/// Enables or disables every SunShafts effect on this object according to the sunshafts option, at
/// start and on every options update.
/// </summary>
public class SunshaftsOption : MonoBehaviour
{

		public SunShafts[] sunshafts;
	
		void SetOption (bool isSet)
		{
				
				foreach (SunShafts ss in sunshafts) {
						
						if (isSet) {
								ss.enabled = true;
						} else {
								ss.enabled = false;
						}		
				}
		}
	
		void updateGraphics ()
		{
				
				SetOption (GameOptionsMaster.instance.sunshafts);
				
		}
	
		void Start ()
		{
				// At start the array is replaced with all SunShafts components on this object, so
				// anything assigned in the inspector is overwritten.
				sunshafts = GetComponents<SunShafts> ();
				
				SetOption (GameOptionsMaster.instance.sunshafts);
				GameOptionsMaster.instance.onOptionsUpdated += updateGraphics;
		}

		void OnDestroy ()
		{
				GameOptionsMaster.instance.onOptionsUpdated -= updateGraphics;
		}
}
