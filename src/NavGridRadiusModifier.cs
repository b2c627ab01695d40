/*
 * As a grid post-processor, marks unwalkable every cell that has a blocked cell in its 3x3 block,
 * which narrows walkable areas by one cell. Runs on a background thread and reports completion on
 * the main thread.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class NavGridRadiusModifier : MonoBehaviour, IProcessGrid {

	public void ProcessGrid(NavGrid navGrid) {
		
		SaltLoom.RunAsync(() => {

			var cellsToRemove = new List<GridPosition>();

			for (int y = 0; y < navGrid.height; y++) {
				for (int x = 0; x < navGrid.width; x++) {
					var position = new GridPosition(x, y);
					
					var neighbors = navGrid.GetNeighborPositions(position).Select(neighborPosition => navGrid.GetCell(neighborPosition));
					bool anyUnwalkable = neighbors.Any( neighbor => !neighbor.walkable);

					// if an unwalkable marker is adjacent to this cell ,
					if(anyUnwalkable) {
						// mark it unwalkable
						cellsToRemove.Add(position);
					}
				}
			}

			// Positions are collected first and cleared afterwards, so cells blocked in this pass
			// don't spread further.
			foreach(var cellPosition in cellsToRemove) {

				var cell = navGrid.GetCell(cellPosition);

				if(cell != null) {
					navGrid.GetCell(cellPosition).walkable = false;
				}
			}

			SaltLoom.QueueOnMainThread (() => {
				navGrid.PostProcessComplete();
			});
		});
	}

}
