/*
 * Window dragged vertically with the left mouse, with its y offset clamped between maxUpDistance
 * and maxDownDistance. It grows to fit the tallest linked item grid. It can also extend the upward
 * limit by its own height, so the whole window can be scrolled through.
 */
using UnityEngine;
using System.Collections;

public class ScrollableWindow : SaltSideWindow
{
	public ItemContainerGUI[] icGUIs;
	public float maxUpDistance = 100.0f;
	public float maxDownDistance = 100.0f;
	public bool addHeightToUpDistance;
	private bool scrolling = false;
	private float originalY;
	private float originalMouseY;
	private float _initialWindowHeight;
	private float _initialMaxUpDistance;
	
	protected override void OnLeftMouseDown()
	{
		originalY = position.pixelInset.y;
		originalMouseY = Input.mousePosition.y;
		scrolling = true;
		StartCoroutine("ScrollCoroutine");
	}
	
	protected override void OnLeftMouseUp()
	{
		scrolling = false;
		StopCoroutine("ScrollCoroutine");
	}
	
	IEnumerator ScrollCoroutine()
	{
		while(scrolling)
		{
			// Dragging the mouse down by 20 pixels raises y by 20 from where the drag began.
			float newPos = originalY + (originalMouseY - Input.mousePosition.y);
			if(newPos <= maxDownDistance)
			{
				if(newPos >= maxUpDistance)
				{
					position.pixelInset = new Rect(position.pixelInset.x, newPos, position.pixelInset.width, position.pixelInset.height);
				}
				else 
				{
					position.pixelInset = new Rect(position.pixelInset.x, maxUpDistance, position.pixelInset.width, position.pixelInset.height);
				}
			}
			else 
			{
				position.pixelInset = new Rect(position.pixelInset.x, maxDownDistance, position.pixelInset.width, position.pixelInset.height);
			}
			
			yield return null;
		}
	}
	
	protected virtual void OnICGUIUpdate()
	{
		float biggestHeight = 0;
		foreach(ItemContainerGUI icGUI in icGUIs)
		{
			float colHeight = icGUI.itemColumnHeight;
			if(colHeight > biggestHeight)
				biggestHeight = colHeight;
		}
		
		// The new height is the window's starting height plus the tallest grid's column height.
		position.pixelInset = new Rect(position.pixelInset.x, position.pixelInset.y, position.pixelInset.width, biggestHeight + _initialWindowHeight);
		
		if(addHeightToUpDistance)
		{
			// With a starting height of 200, a starting maxUpDistance of 100 and a tallest grid of
			// 126, the height becomes 326 and maxUpDistance becomes -226; OnStart gives -100 by
			// the same rule with no grid height.
			maxUpDistance = -(position.pixelInset.height) + _initialMaxUpDistance;
			}
	}

	protected override void OnStart()
{
	base.OnStart();

	_initialWindowHeight = position.pixelInset.height;
	_initialMaxUpDistance = maxUpDistance;

	if(addHeightToUpDistance)
	{
		maxUpDistance -= _initialWindowHeight;
	}

	foreach(ItemContainerGUI iGUI in icGUIs)
	{
		iGUI.updateGUIEvent += OnICGUIUpdate;
	}
}
}
