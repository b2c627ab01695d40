using UnityEngine;

public class TerrainHeightSlopeTest : MonoBehaviour {

	public Transform visualObject;
	
	TerrainData terrainData;
	
	// Use this for initialization
	void Start () {
	
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Waits until a Terrain exists in the scene, then samples from the next frame.
		if (!terrainData)
		{
			Terrain terrain = (Terrain)FindObjectOfType(typeof(Terrain));
			
			if (terrain)
			{
				terrainData = terrain.terrainData;
			}
		
			return;
		}
		
		// Heights are read on the main thread because Unity API calls are not allowed off it; the
		// sample area uses the alphamap size.
		float[,] heights = terrainData.GetHeights(0, 0,
			terrainData.alphamapWidth,
			terrainData.alphamapHeight);
		
		// Position, size and resolution are copied to locals so the worker thread gets plain
		// values.
		var position = transform.position;
		
		var terrainDataSize = terrainData.size;
		
		float terrainAlpahmapRes = terrainData.alphamapResolution;
		
		SaltLoom.RunAsync(() => 
		{
			var grid = HeightmapCalculator.LocalToGrid(position, 
				terrainDataSize, 
				terrainAlpahmapRes);
			
			var heightSlope = HeightmapCalculator.GetLocalHeightAndSlope(heights, 
			terrainDataSize, 
			terrainAlpahmapRes,
			grid.x, grid.y);
			
			// Moving the marker must happen back on the main thread; heightSlope.x is used as the height.
			SaltLoom.QueueOnMainThread(() => 
			{
				var pos = new Vector3(transform.position.x, 
						heightSlope.x,
						transform.position.z);
				
				visualObject.transform.position = pos;
			
			});
			
		});	
	}
}
