/*
 * Keeps a queued text fully visible for duration seconds after it wakes, then fades its text alpha
 * to zero, removes itself from its queue's list and destroys this component.
 */
using UnityEngine;
using System.Collections;

public class GUITextQueueItem : GUIObject
{
	public GUITextQueue textQueue;
	public float duration = 1.0f;
	public float fadeSpeedScalar = 1.0f;
	
	private float _creationTime;
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		_creationTime = Time.time;
		StartCoroutine(DestroyMe());
	}
	
	IEnumerator DestroyMe()
	{
		while(Time.time < _creationTime + duration)
		{
			yield return null;
		}
		
		float t = 0;
		
		while(t < 1)
		{
			// The fade lasts 1 / fadeSpeedScalar seconds, so a scalar of 2 fades out in about half
			// a second.
			t += Time.deltaTime * fadeSpeedScalar;
			textAlpha = Mathf.Lerp(1, 0, t);
			yield return null;
		}
		
		textQueue.textQueue.Remove(this);
		
		Destroy(this);
	}
}
