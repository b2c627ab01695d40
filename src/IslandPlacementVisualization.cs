/*
 * Paints a map of island spawn points from an IslandPlacement script into a square texture. Start
 * sizes the grid, centres it through a negative offset and fills the buffer with ocean colour.
 * SetTexture then asks the script about each cell and marks one pixel, or a 2×2 block for size-2
 * islands. MarkIsland turns a pixel that already holds an island colour into errorColor, so
 * overlaps stand out.
 */
using UnityEngine;

public class IslandPlacementVisualization : MonoBehaviour {

	public int size;
	public int width;
	public int height;
	public int offset;
	
	public IslandPlacement ipScript;
	
	public Color smallIslandColor;
	public Color largeIslandColor; 
	public Color oceanColor;
	public Color errorColor;
	public Color centerIsland;
	
	Color[] pix;
	
	public void SetTexture()
	{
		Texture2D tx = new Texture2D(width, height);
				
		renderer.material.mainTexture = tx;
		
		for (int i = 0; i < tx.height; i++)
		{	
			for (int j = 0; j < tx.width; j++)
			{	
				int globalJ = j + offset;
				int globalI = i + offset;
				
				if (ipScript.IsIslandSpawnOrigin(globalJ, globalI)){
					
					if (ipScript.GetConstraintsForGridLoc(new GridPosition(globalJ, globalI)).size == 2)
					{
						MarkIsland(j, i, largeIslandColor);	
						MarkIsland(j + 1, i, largeIslandColor);
						MarkIsland(j, i + 1, largeIslandColor);
						MarkIsland(j + 1, i + 1, largeIslandColor);
						
					}
					else
					{
						MarkIsland(j, i, smallIslandColor);
					}
				}
				
			}
		}
				
		tx.SetPixels(pix);
	    tx.Apply();
		
	}
	
	void MarkIsland(int x, int y, Color col)
	{
		int indexOfPix = y * width + x;
		// Indexes at or past the end of the buffer are skipped.
		if (indexOfPix >= pix.Length) return;
		
		if (pix[indexOfPix] == smallIslandColor || pix[indexOfPix] == largeIslandColor || pix[indexOfPix] == errorColor)
		{
			pix[indexOfPix] = errorColor;
		}
		else
		{
			pix[indexOfPix] = col;
		}
		
	}
	
	void InitializeBlue()
	{
		for (int i = 0; i < height; i++)
		{	
			for (int j = 0; j < width; j++)
			{	
				int ndx = i * width + j;
				pix[ndx] = oceanColor;				
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	
		width = size;
		height = size;
		// For example, a size of 10 gives an offset of -5, so local cells 0 to 9 map to grid cells
		// -5 to 4.
		offset = -size / 2;
	
		// The buffer must exist before InitializeBlue and SetTexture, which both write into it.
		pix = new Color[width * height];
		
		InitializeBlue();
		
		SetTexture();
		
	}
}
