/*
 * Answers height, slope and normal queries on a square heightmap grid, and converts between grid,
 * local and detail coordinates. It fits a plane through the three grid samples of the triangle
 * around a point. GetPlaneAtGridLoc picks that triangle with FindNearestPoints and lifts its
 * corners into local units with GridWithNormalizedHeightToLocal. The height queries then cast a
 * ray straight down onto that plane from the top of the terrain volume. The TerrainDataWrapper
 * overloads pass its heightMap, dimensions and alphamapResolution through unchanged.
 */
using UnityEngine;

public static class HeightmapCalculator
{

    public static float GetLocalHeight(float[,] grid, Vector3 gridDimensions, float gridResolution, float x, float y)
    {
        Plane plane = GetPlaneAtGridLoc(grid, gridDimensions, gridResolution, x, y);
        return GetLocalHeight(plane, gridDimensions, gridResolution, x, y);
    }

    public static float GetLocalHeight(Plane plane, Vector3 gridDimensions, float gridResolution, float x, float y)
    {
        Ray intersect = BuildIntersectionRay(gridDimensions, gridResolution, x, y);

        float enter;
        if (plane.Raycast(intersect, out enter))
        {
            // The ray starts at height dimensions.y, so subtracting the distance travelled gives
            // the plane's local height; e.g. dimensions.y 600 and enter 450 give 150.
            return gridDimensions.y - enter;
        }
        return -1;
    }

    public static float GetSlope(float[,] grid, Vector3 gridDimensions, float gridResolution, float x, float y)
    {
        Plane plane = GetPlaneAtGridLoc(grid, gridDimensions, gridResolution, x, y);
        return GetSlope(plane);
    }

    public static float GetSlope(Plane plane)
    {
        // Degrees between up and the normal: 0 on flat ground, 90 on a vertical face.
        return Vector3.Angle(Vector3.up, plane.normal);
    }

    public static float GetSlope(TerrainDataWrapper terrainDataWrapper, float x, float y)
    {
        return GetSlope(terrainDataWrapper.heightMap, terrainDataWrapper.dimensions, terrainDataWrapper.alphamapResolution, x, y);
    }

    public static Vector3 GetNormal(TerrainDataWrapper terrainDataWrapper, float x, float y)
    {
        return GetNormal(terrainDataWrapper.heightMap, terrainDataWrapper.dimensions, terrainDataWrapper.alphamapResolution, x, y);
    }

    public static Vector3 GetNormal(float[,] grid, Vector3 gridDimensions, float gridResolution, float x, float y)
    {
        return GetPlaneAtGridLoc(grid, gridDimensions, gridResolution, x, y).normal;
    }

    public static Vector2 GetLocalHeightAndSlope(float[,] grid, Vector3 gridDimensions, float gridResolution, float x, float y)
    {
        Plane plane = GetPlaneAtGridLoc(grid, gridDimensions, gridResolution, x, y);
        return new Vector2()
        {
            x = HeightmapCalculator.GetLocalHeight(plane, gridDimensions, gridResolution, x, y),
            y = HeightmapCalculator.GetSlope(plane)
        };
    }

    public static Vector2 GetLocalHeightAndSlope(TerrainDataWrapper tDataWrapper, float x, float y)
    {
        return GetLocalHeightAndSlope(tDataWrapper.heightMap, tDataWrapper.dimensions, tDataWrapper.alphamapResolution, x, y);
    }

    /// <summary>
    /// The axes are swapped, so grid x comes from local z and grid y from local x, and both scale
    /// by resolution over dimensions.x. E.g. dimensions.x 1000, resolution 512 and local (100, 0,
    /// 200) give grid (102.4, 51.2).
    /// </summary>
    public static Vector2 LocalToGrid(Vector3 localPos, Vector3 gridDimensions, float gridResolution)
    {
        //switching the x and z for the local to world translation
        localPos = new Vector3(localPos.z, localPos.y, localPos.x);
        Vector2 gridPos = new Vector2();
        float scale = gridResolution / gridDimensions.x;
        gridPos.x = scale * localPos.x;
        gridPos.y = scale * localPos.z;
        return gridPos;
    }
    public static Vector2 LocalToGrid(Vector3 localPos, TerrainDataWrapper tDataWrapper)
    {
        return LocalToGrid(localPos, tDataWrapper.dimensions, tDataWrapper.alphamapResolution);
    }
    public static Vector2 LocalToGrid(Vector2 localPos, TerrainDataWrapper tDataWrapper)
    {
        return LocalToGrid(new Vector3(localPos.x, 0, localPos.y), tDataWrapper.dimensions, tDataWrapper.alphamapResolution);
    }

    public static Vector2 GridToLocal(float x, float y, TerrainDataWrapper tDataWrapper)
    {
        // Grid y feeds the first component and grid x the second, undoing the swap in LocalToGrid;
        // the cast to Vector2 drops the zero z.
        return (Vector2)new Vector3(tDataWrapper.dimensions.x / tDataWrapper.alphamapResolution * y, tDataWrapper.dimensions.z / tDataWrapper.alphamapResolution * x);
    }

    /// <summary>
    /// Unlike the other conversions, this divides by resolution - 1, swaps no axes and reads height
    /// at the floored indices; e.g. resolution 513 and x 256 give half of worldSize.x.
    /// </summary>
    public static Vector3 GridToLocal(float x, float y, float[,] grid, int resolution, Vector3 worldSize)
    {
        float loc_x = x / (resolution - 1) * worldSize.x;
        float loc_y = grid[Mathf.FloorToInt(x), Mathf.FloorToInt(y)] * worldSize.y;
        float loc_z = y / (resolution - 1) * worldSize.z;
        return new Vector3(loc_x, loc_y, loc_z);
    }

    public static Vector3 GridWithNormalizedHeightToLocal(Vector3 point, Vector3 gridDimensions, float gridResolution)
    {
        // Grid x and z scale by dimensions over resolution, while y is taken as a 0 to 1 height
        // and scaled by dimensions.y.
        return new Vector3(gridDimensions.x / gridResolution * point.x, point.y * gridDimensions.y, gridDimensions.z / gridResolution * point.z);
    }
    public static Vector3 GridWithNormalizedHeightToLocal(Vector3 point, TerrainDataWrapper tDataWrapper)
    {
        return GridWithNormalizedHeightToLocal(point, tDataWrapper.dimensions, tDataWrapper.alphamapResolution);
    }

    public static Vector2 DetailToAlpha(int x, int y, TerrainDataWrapper terrainDataWrapper)
    {
        float aRes = terrainDataWrapper.alphamapResolution;
        float dRes = terrainDataWrapper.detailResolution;
        float xRatio = x / dRes;
        float yRatio = y / dRes;
        // Rescales a detail index to alphamap units; e.g. detail 1024, alpha 512 and x 100 give
        // 50.
        return new Vector2(xRatio * aRes, yRatio * aRes);
    }

    public static int GridSize(float[,] grid)
    {
        // Assumes a square grid: 513 by 513 holds 263169 elements and gives 513.
        return (int)Mathf.Sqrt(grid.Length);
    }

    public static bool InBounds(int x, int y, int size)
    {
        if (x >= 0 && x < size && y >= 0 && y < size)
        {
            return true;
        }
        return false;
    }

    public static Plane GetPlaneAtGridLoc(float[,] grid, Vector3 gridDimensions, float gridResolution, float x, float y)
    {
        // Coordinates equal to gridResolution still pass; anything outside gets default(Plane),
        // whose normal is the zero vector.
        if (x > gridResolution || y > gridResolution || x < 0 || y < 0)
        {
            return default(Plane);
        }

        Vector2[] nearestPoints = FindNearestPoints(x, y, gridResolution - 1);
        Vector3[] worldPoint = new Vector3[3];
        for (int i = 0; i < 3; i++)
        {
            // The first grid index is the x axis and the second the z axis; the sample becomes y
            // before scaling.
            worldPoint[i] = new Vector3(nearestPoints[i].x, grid[(int)nearestPoints[i].x, (int)nearestPoints[i].y], nearestPoints[i].y);
            worldPoint[i] = GridWithNormalizedHeightToLocal(worldPoint[i], gridDimensions, gridResolution);
        }

        Plane plane = new Plane();
        // The corner orders from FindNearestPoints make a flat cell yield an upward normal, so the
        // downward ray meets it from above.
        plane.Set3Points(worldPoint[0], worldPoint[1], worldPoint[2]);
        return plane;
    }

    static Ray BuildIntersectionRay(Vector3 gridDimensions, float gridResolution, float x, float y)
    {
        //downward facing raycast in the middle of our coordinates
        Ray pointRay = new Ray();
        pointRay.direction = Vector3.down;

        //establish a y that will place the raycast origin above the terrain space
        Vector3 point = new Vector3(x, 1, y);
        point = HeightmapCalculator.GridWithNormalizedHeightToLocal(point, gridDimensions, gridResolution);
        pointRay.origin = point;
        return pointRay;
    }

    static Vector2[] FindNearestPoints(float x, float y, float boundary)
    {
        // Points on or past the last row or column step back one cell, so floor + 1 stays at or
        // below boundary; e.g. boundary 511 and x 511.5 become 510.5, using columns 510 and 511.
        // GetLocalHeight's ray keeps the unshifted x, so the neighbouring cell's plane is extended
        // there.
        if (x >= boundary)
        {
            x--;
        }
        if (y >= boundary)
        {
            y--;
        }

        float xticks = x % 1;
        float yticks = y % 1;
        float xFloor = Mathf.Floor(x);
        float yFloor = Mathf.Floor(y);

        Vector2[] points = new Vector2[3];
        // The diagonal splits the cell. When the fractions sum past 1, the triangle without
        // (floor, floor) is used; e.g. x 3.7 and y 2.6 give 0.6 > 0.3 and the corners (3,3),
        // (4,3), (4,2).
        if (yticks > 1 - xticks)
        {
            //top
            points[0] = new Vector2(xFloor, yFloor + 1);
            //right
            points[1] = new Vector2(xFloor + 1, yFloor + 1);
            //left
            points[2] = new Vector2(xFloor + 1, yFloor);
        }
        else
        {
            points[0] = new Vector2(xFloor + 1, yFloor);
            points[1] = new Vector2(xFloor, yFloor);
            points[2] = new Vector2(xFloor, yFloor + 1);
        }
        return points;
    }
}
