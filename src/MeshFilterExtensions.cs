/*
 * Finds the mesh vertex nearest a point given in the mesh's local space by scanning every vertex.
 */
using UnityEngine;

public static class MeshFilterExtensions
{
    public static Vector3 NearestVertexToLocal(this MeshFilter meshFilter, Vector3 pos)
    {
        Mesh mesh = meshFilter.mesh;

        // Starting at infinity lets the first vertex always win; an empty mesh returns
        // Vector3.zero.
        float distanceSqr = Mathf.Infinity;
        Vector3 nearestVertex = Vector3.zero;

        foreach(Vector3 vertex in mesh.vertices)
        {
            Vector3 direction = pos - vertex;
            float curDistanceSqr = direction.sqrMagnitude;
            // Strict less-than keeps the first of equally near vertices; comparing squared
            // distances avoids square roots.
            if(curDistanceSqr < distanceSqr)
            {
                distanceSqr = curDistanceSqr;
                nearestVertex = vertex;
            }
        }


        return nearestVertex;
    }
}
