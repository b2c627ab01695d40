/*
 * Keeps the bloom effect's enabled state matched to the bloom game option. It applies the option
 * at start and after every options update, and it unsubscribes on destroy.
 */
using UnityEngine;

public class BloomOption : MonoBehaviour
{
		
	public Bloom bloomScript;
	
	void SetOption(bool bloom){
		if (bloom)
		{
			bloomScript.enabled = true;
		}
		else
		{
			bloomScript.enabled = false;
		}
	}

		void updateGraphics ()
	{
			SetOption(GameOptionsMaster.instance.bloom);
	}

		void Start ()
		{
			SetOption(GameOptionsMaster.instance.bloom);
			GameOptionsMaster.instance.onOptionsUpdated += updateGraphics;
		}

		void OnDestroy ()
		{
			GameOptionsMaster.instance.onOptionsUpdated -= updateGraphics;
		}
	
}
