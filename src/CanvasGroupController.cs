/*
 * Shows or hides a CanvasGroup by setting its alpha, raycast blocking and interactivity together;
 * Start falls back to this object's CanvasGroup when none is assigned.
 */
using UnityEngine;

public class CanvasGroupController : MonoBehaviour 
{
	public CanvasGroup cGroup;

	private void Start()
	{
		if (!cGroup) {
			cGroup = gameObject.GetComponent<CanvasGroup>();
		}
	}

	public void Show() {
        cGroup.alpha = 1.0f;
        cGroup.blocksRaycasts = true;
        cGroup.interactable = true;
	}
	
	public void Hide() {
        cGroup.alpha = 0.0f;
        cGroup.blocksRaycasts = false;
		cGroup.interactable = false;

    }
}
