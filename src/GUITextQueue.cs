using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A column of short texts that each fade out and remove themselves; the newest is at the bottom.
/// </summary>
public class GUITextQueue : MonoBehaviour
{
	public List<GUITextQueueItem> textQueue = new List<GUITextQueueItem>();
	public Rect firstRect = new Rect(600, 400, 200, 24);
	public float spacing = 24f;
	public float duration = 1f;
	public float fadeSpeedScalar = 1f;
	public GUIStyle textStyle = new GUIStyle();

	public void AddText(string text)
	{
		GUITextQueueItem item = gameObject.AddComponent<GUITextQueueItem>();
		item.textQueue = this;
		item.duration = duration;
		item.fadeSpeedScalar = fadeSpeedScalar;
		item.text.text = text;
		item.text.textStyle = textStyle;
		item.position.ignoreTransformPosition = true;
		textQueue.Add(item);
		Layout();
	}

	void Update()
	{
		Layout();
	}

	void Layout()
	{
		for(int i = 0; i < textQueue.Count; i++)
		{
			Rect r = firstRect;
			r.y -= (textQueue.Count - 1 - i) * spacing;
			textQueue[i].position.pixelInset = r;
		}
	}
}
