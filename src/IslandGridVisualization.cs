/*
 * Lays out a debug grid of prefab cubes for cells from -length to length-1 on each axis, coloured
 * from IslandPlacement: white at the origin, green for island spawn origins, a darker 2x2 block
 * when the island's size is not 1. Cells where NearestIslandDistanceWithinRange reports 1 get blue
 * added, and 2 a weaker blue. Cubes are created on first paint, so unpainted cells have none.
 */
using UnityEngine;

public class IslandGridVisualization : MonoBehaviour {
	public GameObject prefab;
	GameObject[,] cubes;
	public float squareSize = 1.1f;
	public int length = 10;

	void Start() {
		// Twice length per side since indices are offset by length: with length 10, x from -10 to
		// 9 maps to 0..19.
		cubes = new GameObject[length * 2,length * 2];

		IslandPlacement placementScript = GetComponent<IslandPlacement>();

		for (int x = -length;x < length;x++) {
			for (int y = -length;y < length;y++) {
				// The origin is painted and skipped, so it never gets shading.
				if (x == 0 && y == 0) {
					PaintCube(0,0,new Color(1,1,1));
					continue;
				}

				if (placementScript.IsIslandSpawnOrigin(x,y)) {
					IslandSpawnConstraints constraints = placementScript.GetConstraintsForGridLoc(new GridPosition(x,y));

					if (constraints.size == 1) {
						PaintCube(x,y,new Color(0,1,0));
					}
					else {
						PaintCubes(x,y,1,new Color(0,0.6f,0));
					}
				}
 
				int closest = placementScript.NearestIslandDistanceWithinRange(x,y,1);
				if (closest == 1) {
					ShadeCube(x,y,new Color(0,0,1));
				}
				if (closest == 2) {
					ShadeCube(x,y,new Color(0,0,0.7f));
				}
			}
		}
	}

	GameObject CubeAt(int x, int y) {
		// PaintCubes reaches x+1 and y+1, which can equal length; those fall outside the array and
		// are skipped.
		if (x >= length || y >= length) return null;
		if (cubes[x+length,y+length]) return cubes[x+length,y+length];

		cubes[x+length,y+length] = (Instantiate(prefab,new Vector3(x * squareSize,0,y * squareSize),Quaternion.identity)) as GameObject;

		var infoScript = cubes[x+length,y+length].GetComponent<IslandInfoOnClick>();
		if (infoScript) {
			infoScript.x = x;
			infoScript.y = y;
		}

		return cubes[x+length,y+length];
	}

	void PaintCube(int x, int y, Color c) {
		var cube = CubeAt(x,y);
		if (cube) cube.renderer.material.color = c;
	}

	void PaintCubes(int x, int y, int d, Color c) {
		for (int i = x;i <= x + d;i++) {
			for (int j = y;j <= y + d;j++) {
				print("Painting cube " + i + "," + j);
				PaintCube(i,j,c);
			}
		}
	}

	void ShadeCube(int x, int y, Color c) {
		var cube = CubeAt(x,y);
		// Adds to the current colour, so shading on a green spawn origin mixes with the green.
		if (cube) cube.renderer.material.color = cube.renderer.material.color + c;
	}
}
