using UnityEngine;

public class MathLibrary
{
    public MathLibrary()
    { }

    public static float SphereicalDropoff(float distance, float minDistance, float maxDistance)
    {
        // Between 0 and 1, the intent of this formula is to produce a value
        // that diminishes with distance (as light intensity does). minDistance
        // should be the radius from which we start seeing some dropoff.

        // Therefore, when providing a spherical radius, the distance between 
        // the light's origin and collision (absolute) is divided by the surface
        // area of a sphere with its origin, this distance as the radius. 
        // This leaks heat into empty space as the formula produces the surface
        // areas of hollow spheres.

        if (distance < 1 || distance < minDistance)
        {
            // Distances below one unit or within minDistance always give full strength.
            return 1;
        }
        else if (distance >= maxDistance)
        {
            // if we've hit the outer limit of the spherical region, return nothing
            return 0;
        }
        // With minDistance 2 and distance 4 the result is 16π / 64π, or 0.25.
        float denominator = 4 * Mathf.PI * minDistance * minDistance;

        //calculate the surface area of the sphere we've traveled
        float travelledArea = 4 * Mathf.PI * distance * distance;
        return denominator / travelledArea;
    }

    /// <summary>
    /// Checks for line of sight under the given conditions. Returns true if t1 has line of sight to t2,
    /// given t1 has been culled for t2 (meaning t2 is a higher layer than t1).
    /// </summary>
    /// <param name="t1">T1.</param>
    /// <param name="t2">T2.</param>
    /// <param name="mask">Layers to hit</param>
    /// <param name="maxDistance">Max distance</param>
    public static bool CheckLineOfSight(Transform t1, Transform t2, LayerMask mask, float maxDistance)
    {
        RaycastHit hit;
        // find the vector that clears the layer at which the culling function is based
        Vector3 dir = t2.position - t1.position;
        dir.Normalize();

        // The ray stops at the first collider on the masked layers within maxDistance.
        if (Physics.Raycast(t1.position, dir, out hit, maxDistance, mask))
        {
            // if what's hit is the source then we don't have line of sight
            if (hit.transform == t1) { return false; }
            // if what is hit is the target then we have line of sight
            else if (hit.transform == t2) { return true; }
        }

        // if nothing is hit then assume we don't have a clear shot
        return false;
    }
}
