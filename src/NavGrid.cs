/*
 * Samples a heightmap into a grid of cells and marks each cell walkable if its height is inside
 * the walkable band and its slope is under the limit. BuildGrid runs the sampling as a coroutine.
 * When sampling ends, any IProcessGrid components on this object get the grid; once each has
 * called PostProcessComplete, OnGridBuilt sets isGridBuilt, rebuilds the walkable-position cache
 * on a background thread and invokes the build callback. SeekPath runs an A* search on a SaltLoom
 * background thread and hands the path back on the main thread. The remaining methods convert
 * between local, virtual and world positions and grid cells, and mark or query cell walkability.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

public class NavGrid : MonoBehaviour {

	/// <summary>
	/// Size of one cell in the same units as width and height; every conversion divides or
	/// multiplies by it.
	/// </summary>
	public float cellSize = 1;
	public float raycastHeight = 1000;
	public int terrainLayer = 12;
	public float unwalkableDegrees = 50f;
	public float minWalkableHeight = 55f;
	public float maxWalkableHeight = 600f;
	public int operationsPerFrame = 5000;
	/// <summary>
	/// Milliseconds; a search still running after this long gives up and reports null.
	/// </summary>
	public float maxSeekTime = 100;

	public bool debugMode;
	public GameObject debugCube;

	public float buttonX;

	public NavGridCell[,] cells;
	public int width;
	public int height;
	public bool isGridBuilt = false;

	[HideInInspector]
	public List<GridPosition> walkableGridPositions;

	Action _onGridBuiltCallback;

	/// <summary>
	/// Cell counts set by BuildGridCoroutine. They bound IsValidGridPosition, so before a build
	/// every position is invalid.
	/// </summary>
	int gridWidth;
	int gridHeight;

	int _activePostProcesses = 0;

	/// <summary>
	/// Copies only settings onto the other grid, not cells or build state.
	/// </summary>
	public void Clone(NavGrid navGrid) {
		navGrid.cellSize = this.cellSize;
		navGrid.raycastHeight = this.raycastHeight;
		navGrid.terrainLayer = this.terrainLayer;
		navGrid.unwalkableDegrees = this.unwalkableDegrees;
		navGrid.minWalkableHeight = this.minWalkableHeight;
		navGrid.maxWalkableHeight = this.maxWalkableHeight;
		navGrid.operationsPerFrame = this.operationsPerFrame;
		navGrid.width = this.width;
		navGrid.height = this.height;
		navGrid.maxSeekTime = this.maxSeekTime;
	}

	public void BuildGrid(HeightmapCalculator2 hc, Action callback) {
		_onGridBuiltCallback = callback;

		StartCoroutine(BuildGridCoroutine(hc));
	}



	/// <summary>
	/// Rounds to the nearest cell, so cell centres sit at multiples of cellSize: x 2.6 with
	/// cellSize 1 gives column 3. Only x and z are used.
	/// </summary>
	public GridPosition LocalToGrid(Vector3 position) {
		var x = Mathf.RoundToInt(position.x / cellSize);
		var y = Mathf.RoundToInt(position.z / cellSize);

		return new GridPosition(x, y);
	}

	public GridPosition VirtualToGrid(Vector3 position) {
		position = transform.VirtualInverseTransformPoint(position);
		var x = Mathf.RoundToInt(position.x / cellSize);
		var y = Mathf.RoundToInt(position.z / cellSize);

		return new GridPosition(x, y);
	}

	public GridPosition WorldToGrid(Vector3 position) {
		position = transform.InverseTransformPoint(position);
		var x = Mathf.RoundToInt(position.x / cellSize);
		var y = Mathf.RoundToInt(position.z / cellSize);
		
		return new GridPosition(x, y);
	}

	/// <summary>
	/// Unrounded cell coordinates, used by MarkArea for its exact distance test.
	/// </summary>
	public Vector2 VirtualToGridFloat(Vector3 position) {
		position = transform.VirtualInverseTransformPoint(position);
		var x = position.x / cellSize;
		var y = position.z / cellSize;
		
		return new Vector2(x, y);
	}



	public Vector3 GridToLocal(GridPosition gridPos) {
		var x = gridPos.x * cellSize;
		var z = gridPos.y * cellSize;
		float y = 0;
		
		if(cells != null) {
			// A position off the built grid keeps height 0.
			if(IsValidGridPosition(gridPos)) {
				y = cells[gridPos.x, gridPos.y].height;
			}
		}
		
		return new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Adds the given origin to the local position without applying this transform's rotation or
	/// scale.
	/// </summary>
	public Vector3 GridToVirtual(GridPosition gridPos, Vector3 virtualWorldPos) {
		return GridToLocal(gridPos) + virtualWorldPos;
	}
	
	public Vector3 GridToWorld(GridPosition gridPos, Vector3 worldPos) {
		return GridToLocal(gridPos) + worldPos;
	}




	/// <summary>
	/// Returns only the cells whose flag changed.
	/// </summary>
	public GridPosition[] MarkArea(Vector3 virtualPos, float radius, bool walkable) {

		var affectedPositions = new List<GridPosition>();

		// The square scanned is radius in cells rounded up each way, e.g. radius 2.3 with cellSize 1
		// scans a 7 by 7 block, then the distance test trims it to a circle.
		var gridRadius = Mathf.CeilToInt(radius / cellSize);

		var centerPosition = VirtualToGrid(virtualPos);

		var maxX = centerPosition.x + gridRadius;
		var minX = centerPosition.x - gridRadius;

		var maxY = centerPosition.y + gridRadius;
		var minY = centerPosition.y - gridRadius;

		for(var y = minY; y < maxY + 1; y++) {
			for(var x = minX; x < maxX + 1; x++) {

				var gPos = new GridPosition(x, y);

				if(IsValidGridPosition(gPos)) {

					var gVirtualPos = VirtualToGridFloat(virtualPos);
					var gridTilePos = new Vector2(gPos.x, gPos.y);
					var radiusInCells = radius / cellSize;

					// Strict distance test in cell units: with the centre at grid x 5.4 and radius
					// 2, cell 7 (distance 1.6) is inside and cell 8 (distance 2.6) is outside.
					if(Vector2.SqrMagnitude(gridTilePos - gVirtualPos) < radiusInCells * radiusInCells) {
						if(cells[x, y].walkable != walkable) {
							cells[x, y].walkable = walkable;

							affectedPositions.Add(gPos);

							if(cells[x, y].walkable) {
								walkableGridPositions.Add(gPos);
							}
						}
					}
				}
			}
		}

		return affectedPositions.ToArray();
	}

	void Start() {

	}

	/// <summary>
	/// Up to eight surrounding cells, fewer at grid edges.
	/// </summary>
	List<NavGridCell> GetCellsAroundPosition(GridPosition gridPosition) {

		var cellList = new List<NavGridCell>();

		var position = new GridPosition();
		
		for(int y = gridPosition.y - 1; y < gridPosition.y + 2; y++) {
			for(int x = gridPosition.x - 1; x < gridPosition.x + 2; x++) {
				
				// skip the center cell
				if(y == gridPosition.y && x == gridPosition.x){
				}
				else {
					position.x = x;
					position.y = y;
					var cell = GetCell(position);
					if(cell != null){
						cellList.Add(cell);
					}
				}
			}
		}
		
		return cellList;
	}

	bool IsValidGridPosition(int x, int y) {
		if(x < gridWidth 
		   && y < gridHeight 
		   && x >= 0 
		   && y >= 0) {
			return true;
		}
		return false;
	}

	bool IsValidGridPosition(GridPosition gridPosition) {
		return IsValidGridPosition(gridPosition.x, gridPosition.y);
	}

	IEnumerator BuildGridCoroutine(HeightmapCalculator2 hc) {
		// Rounded cell counts: width 100 with cellSize 3 gives 33 columns, sampled from 0 to 96.
		gridWidth = Mathf.RoundToInt(width / cellSize);
		gridHeight = Mathf.RoundToInt(height / cellSize);

		cells = new NavGridCell[gridWidth, gridHeight];
		
		for(int x = 0; x < gridWidth; x++) {
			for(int y = 0; y < gridHeight; y++) {

				var localPosition = new Vector3(x * cellSize, 0, y * cellSize);

				var node = new NavGridCell();

				cells[x, y] = node;

				var height = hc.HeightAtLocal(localPosition);
				node.height = height;
				
				// Cells outside the height band are blocked without sampling slope.
				if(height < minWalkableHeight || height > maxWalkableHeight) {
					node.walkable = false;
				}
				else {
					var heightSlope = hc.SlopeAtLocal (localPosition);
					
					if (heightSlope >= unwalkableDegrees) {
						node.walkable = false;
					} else {
						node.walkable = true;
					}
				}
				
				// Yields a frame when PerformanceMaster refuses, spreading the build over several
				// frames.
				if(!PerformanceMaster.PermissionForOperation()) {
					yield return null;
				}
			}
		}

		// False means there are no processors. Otherwise the last PostProcessComplete call
		// finishes the build.
		if(!RunPostProcesses()) {
			OnGridBuilt();
		}

	}

	void PlaceDebugMarkers() {
		for(int y = 0; y < gridHeight; y++) {
			for(int x = 0; x < gridWidth; x++) {
				
				GridPosition gridPosition = new GridPosition(x, y);
				var debugMarker = Instantiate(debugCube, GridToVirtual(gridPosition, transform.GetVirtualPosition()), Quaternion.identity) as GameObject;
				if(!GetCell(gridPosition).walkable) {
					debugMarker.renderer.material.color = Color.red;
				}
			}
		}
	}
	
	public bool IsVirtualPositionWalkable(Vector3 virtualPosition) {
		GridPosition gridPosition = VirtualToGrid(virtualPosition);
		var cell = GetCell(gridPosition);
		if(cell != null && cell.walkable) {
			return true;
		}
		return false;
	}

	public void MarkPositions(IEnumerable<GridPosition> positions, bool isWalkable) {
		foreach(var position in positions) {

			if(IsValidGridPosition(position)) {

				cells[position.x, position.y].walkable = isWalkable;

				if(isWalkable) {
					walkableGridPositions.Add(new GridPosition(position.x, position.y));
				}
			}
		}
	}

	/// <summary>
	/// Scans a square, not a circle, and returns cells whose flag equals isWalkable, so false lists
	/// blocked cells.
	/// </summary>
	public Vector3[] GetWalkablePositionsInRadius(Vector3 worldPos, float radius, bool isWalkable) {

		var matchingPositions = new List<Vector3>();

		var gridRadius = Mathf.CeilToInt(radius / cellSize);

		var centerPosition = WorldToGrid(worldPos);

		var maxX = centerPosition.x + gridRadius;
		var minX = centerPosition.x - gridRadius;

		var maxY = centerPosition.y + gridRadius;
		var minY = centerPosition.y - gridRadius;

		for(var y = minY; y < maxY + 1; y++) {
			for(var x = minX; x < maxX + 1; x++) {

				var gPos = new GridPosition(x, y);

				if(IsValidGridPosition(gPos) && cells[x, y].walkable == isWalkable) {
					matchingPositions.Add(GridToWorld(new GridPosition(x, y), transform.position));
				}
			}
		}

		return matchingPositions.ToArray();
	}



	/// <summary>
	/// Before a build, the callback runs at once with only endPos. An off-grid or blocked end cell
	/// gives an immediate null. Only the end cell's walkability is checked up front.
	/// </summary>
	public void SeekPath(Vector3 startPos, Vector3 endPos, Action<IEnumerable<Vector3>> onComplete) {

		onComplete = onComplete ?? delegate { };

		if(isGridBuilt == false) {
			print("Grid is not complete yet. Return end position");
			onComplete(new Vector3[]{endPos});
			return;
		}
		
		var start	= VirtualToGrid(startPos);
		var end 	= VirtualToGrid(endPos);

		// Read here on the calling thread because the background search needs it to convert path
		// cells.
		Vector3 gridVirtualPos = transform.GetVirtualPosition();

		var endCell = GetCell(end);

		if( endCell == null || endCell.walkable == false) {
			onComplete(null);
			return;
		}

		SaltLoom.RunAsync( () => {

			try {
				var closedSet = new Dictionary<GridPosition, NavGridNode>();

				
				var allNodes = new Dictionary<GridPosition, NavGridNode>();
				var openSet = new Dictionary<GridPosition, NavGridNode>();
				

				// The start node has gScore 0 and fScore equal to its distance to the end. Other
				// nodes begin with gScore at MaxValue, so the first candidate score always
				// replaces it.
				var startingNode = new NavGridNode(end.Distance(start));
				startingNode.gScore = 0;
				
				allNodes[start] = startingNode;
				openSet[start] = startingNode;

				DateTime startTime = DateTime.Now;
				
				while(openSet.Count() > 0) {
					
					var timeElapsed = DateTime.Now - startTime;
					if(timeElapsed.TotalMilliseconds > maxSeekTime) {
						break;
					}
					
					// find the node with the lowest fScore
					var current = openSet.Aggregate((c, n) => c.Value.fScore < n.Value.fScore ? c : n);
					
					// remove it from the open set
					openSet.Remove(current.Key);
					
					// add it to the closed set
					closedSet[current.Key] = current.Value;
					
					// return the path if this is the end node
					if(current.Key == end ) {
						var path = new List<Vector3>();
						
						var node = current.Value;
						
						// add the destination
						path.Add(endPos);
						
						// Walks cameFrom links back to the start, prepending each cell, until it
						// meets GridPosition.zero, the value new nodes start with. The route
						// begins at the start cell's centre and ends at the exact endPos.
						while(node != null && (node.cameFrom != GridPosition.zero)) {
							// insert the position at the front of the list
							path.Insert(0, GridToVirtual(node.cameFrom, gridVirtualPos));

							// step backwards
							node = allNodes[node.cameFrom];
						}
						
						SaltLoom.QueueOnMainThread(() => {
							onComplete(path);
						});
						return;
					}
					
					// get the walkable neighbors
					var neighborPositions = GetNeighborPositions(current.Key).Where(c => GetCell(c).walkable);

					foreach(var neighborPosition in neighborPositions) {
						
						// skip iterations if the node has already been evaluated
						if(closedSet.ContainsKey(neighborPosition)) {
							continue;
						}

						// calculate the length of this potential path
						var competitiveScore = current.Value.gScore + current.Key.GetNeighborDistance(neighborPosition);
						
						// if this is a position we have not explored before
						NavGridNode neighborNode;
						if(openSet.TryGetValue(neighborPosition, out neighborNode) == false) {

							// record it as a new position to explore
							neighborNode = new NavGridNode();
							
							allNodes[neighborPosition] = neighborNode;
							openSet[neighborPosition] = neighborNode;
						}
						
						// if the potential path is shorter,
						if(neighborNode.gScore > competitiveScore) {

							// make the path to this node through the current position
							neighborNode.gScore = competitiveScore;
							neighborNode.cameFrom = current.Key;
							neighborNode.fScore = competitiveScore + neighborPosition.Distance(end);
						}
					}

				}

				// Reached when the open set empties or time runs out. An exception is only logged,
				// and the callback is never called.
				SaltLoom.QueueOnMainThread(() => onComplete(null));
			} catch (Exception e) { Debug.Log(e.ToString()); }

		});



	}

	/// <summary>
	/// The 3x3 block around the centre, including the centre itself, clipped to the grid: up to
	/// nine positions.
	/// </summary>
	public List<GridPosition> GetNeighborPositions(GridPosition centerPosition) {
		var neighbors = new List<GridPosition>();
		
		for(int y = centerPosition.y - 1; y < centerPosition.y + 2; y++) {
			for(int x = centerPosition.x - 1; x < centerPosition.x + 2; x++) {
				if(IsValidGridPosition(x, y)) {
					neighbors.Add(new GridPosition(x, y));
				}
			}
		}
		
		return neighbors;
	}

	/// <summary>
	/// Returns the first walkable cell in row order from the lower-left corner. This can be the
	/// centre itself. Returns null if none is found.
	/// </summary>
	public GridPosition GetWalkableNeighborPosition(GridPosition centerPosition) {
		for(int y = centerPosition.y - 1; y < centerPosition.y + 2; y++) {
			for(int x = centerPosition.x - 1; x < centerPosition.x + 2; x++) {

				if(IsValidGridPosition(x, y)) {
					var cell = GetCell(new GridPosition(x, y));
					if(cell != null) {
						if(cell.walkable) {
							return new GridPosition(x, y);
						}
					}
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Null before a build or for positions off the grid.
	/// </summary>
	public NavGridCell GetCell(GridPosition gridPosition) {

		try {
			if(cells != null) {
				if(IsValidGridPosition(gridPosition)) {
					return cells[gridPosition.x, gridPosition.y];
				}
			}
			return null;
		}
		catch {
			print("Index out of range: " + gridPosition.ToString());
			return null;
		}
	}

	/// <summary>
	/// isGridBuilt must be set before BuildWalkableList, which refuses otherwise. The callback runs
	/// before the new walkable list arrives from the background thread.
	/// </summary>
	void OnGridBuilt() {

		if(debugMode) {
			PlaceDebugMarkers();
		}

		isGridBuilt = true;

		BuildWalkableList();

		_onGridBuiltCallback();
	}

	/// <summary>
	/// Each processor calls this once when it finishes.
	/// </summary>
	public void PostProcessComplete() {

		_activePostProcesses--;

		if(_activePostProcesses == 0) {
			OnGridBuilt();
		}
	}
	
	bool RunPostProcesses() {

		// get all PostProcessors from self
		var postProcessors = GetComponents(typeof(IProcessGrid));
		
		// give the post processors this grid to work with
		if(postProcessors.Length < 1) {
			return false;
		}

		// This extra count keeps the total above zero while the loop runs, so a processor that
		// finishes inside ProcessGrid can't trigger OnGridBuilt early. With two processors the
		// count reaches 3; both finishing drops it to 1, and the call below releases the last one.
		_activePostProcesses++;


		foreach(var component in postProcessors) {
			_activePostProcesses++;
				
			var processor = component as IProcessGrid;
			processor.ProcessGrid(this);
		}

		PostProcessComplete();

		return true;
	}

	
	
	/// <summary>
	/// Returns Vector3.zero when the cache is missing or empty.
	/// </summary>
	public Vector3 GetRandomWalkableLocation() {

		if(walkableGridPositions == null || walkableGridPositions.Count < 1) {
			return Vector3.zero;
		}

		var index = UnityEngine.Random.Range(0, walkableGridPositions.Count);

		return GridToVirtual (walkableGridPositions [index], transform.GetVirtualPosition());
	}

	/// <summary>
	/// Tries up to 20 random points in the x/z circle and returns the first one on the grid,
	/// walkable or not. Returns Vector3.zero if every try misses or the grid isn't built.
	/// </summary>
	public Vector3 GetRandomWalkableLocation(Vector3 center, float radius) {

		if(isGridBuilt == false) {
			return Vector3.zero;
		}

		int attempt = 20;

		while(attempt > 0) {
			attempt--;

			var randomOffset = UnityEngine.Random.insideUnitCircle * radius;
			
			randomOffset += new Vector2(center.x, center.z);
			
			var gridPosition = VirtualToGrid(new Vector3(randomOffset.x, 0, randomOffset.y));
			
			if(IsValidGridPosition(gridPosition)) {
				return GridToVirtual(gridPosition, transform.GetVirtualPosition());
			}
		}
		
		return Vector3.zero;
	}

	/// <summary>
	/// Scans on a background thread and swaps the list in on the main thread.
	/// </summary>
	public void BuildWalkableList() {

		if(!isGridBuilt) {
			Debug.LogError("Tried to build walkable cache before the grid was built");
			return;
		}

		SaltLoom.RunAsync(() => {
			
			var posList = new List<GridPosition>();
			
			for(int x = 0; x < gridWidth; x++) {
				for(int y = 0; y < gridHeight; y++) {
					
					if(cells[x,y].walkable) {
						posList.Add(new GridPosition(x, y));
					}
				}
			}

			SaltLoom.QueueOnMainThread(() => walkableGridPositions = posList);

		});
	}

	public class NavGridCell {
		
		public bool walkable;
		public float height;
		public bool placeDebugCube;

		public NavGridCell() {
			placeDebugCube = false;
		}
	}

	/// <summary>
	/// A* bookkeeping: gScore is the path cost so far, and fScore adds the straight distance to the
	/// end.
	/// </summary>
	public class NavGridNode {
		public float fScore;
		public float gScore;
		public GridPosition cameFrom;
		
		public NavGridNode() {
			cameFrom = GridPosition.zero;
			gScore = float.MaxValue;
		}

		public NavGridNode(float fScore) {
			this.fScore = fScore;
			gScore = float.MaxValue;
			cameFrom = GridPosition.zero;
		}
	}
}
