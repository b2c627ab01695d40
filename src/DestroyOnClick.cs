/*
 * Tints the renderer's material red while the mouse hovers over the object, and destroys the
 * object on a left click during hover.
 */
using UnityEngine;

public class DestroyOnClick : MonoBehaviour
{
	private Color _startColor;

	bool _mouseHovering;

	private void OnMouseEnter()
	{
		// Saved on each enter so that exit restores whatever colour the material had.
		_startColor = renderer.material.color;
		renderer.material.color = Color.red;
		_mouseHovering = true;
	}

	private void OnMouseExit()
	{
		renderer.material.color = _startColor;
		_mouseHovering = false;
	}

	// Update is called once per frame
	void Update () {
		if (_mouseHovering && Input.GetMouseButtonDown(0))
		{
			Destroy(gameObject);
		}
	
	}
}
