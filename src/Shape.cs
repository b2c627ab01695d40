using UnityEngine;

public abstract class Shape
{
    public Vector3 position;
    public abstract bool InBounds(Vector3 loc);
    public abstract bool InBounds(Vector2 loc);
}

public class Circle : Shape
{
    public float radius;

    /// <summary>
    /// Returns true if the vector is within the radius around the shape's position.
    /// </summary>
    public override bool InBounds(Vector3 loc)
    {
        // The boundary counts as inside: radius 3 accepts a squared distance up to 9.
        if((loc - position).sqrMagnitude <= (radius * radius)) 
        { return true; }
        return false;
    }

    /// <summary>
    /// Returns true if the vectors x & y components are in the bounds of the shape.
    /// </summary>
    public override bool InBounds(Vector2 loc)
    {
        // loc.x and loc.y are compared with position.x and position.z, so a 2D point is read as
        // XZ.
        if((loc - new Vector2(position.x, position.z)).sqrMagnitude <= (radius * radius)) 
        { return true; }
        return false;
    }
}
