/*
 * Shows island-spawning progress as the share of the highest pending count that has already
 * spawned. Example: a peak of 10 with 4 left gives 0.6. Drawing the target GUI again resets the
 * peak and sets the bar back to 0.1.
 */
using UnityEngine;

public class UpdateProgressBarOnIslandSpawn : MonoBehaviour
{
	public GUIObject drawTarget;
	
	GUIProgressBar progressBar;
	
	int highestCount;
	
	void Start ()
	{
		progressBar = GetComponent<GUIProgressBar>();
		progressBar.percent = 0.1f;
		
		drawTarget.drawStateChangeEvent += OnParentDrawstateChange;
		
		IslandPlacement.instance.spawningIslandsCountChangeEvent += OnIslandCountChange;
	}
	
	void OnIslandCountChange(int count)
	{
		if(count > highestCount)
		{
			highestCount = count;
		}
		else if(highestCount != 0)
		{
			progressBar.percent = ((float)highestCount - count) / highestCount;
		}
	}
	
	void OnParentDrawstateChange(bool state)
	{
		if(state)
		{
			highestCount = 0;
			progressBar.percent = 0.1f;
		}
	}
}
