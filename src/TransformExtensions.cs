using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Prefixes the message with the object's name so the log shows its source.
    /// </summary>
    public static void print(this Transform transform, string s) { Debug.Log(transform.name + ": " + s); }
    
    public static void BroadcastMessageRecursively(this Transform transform, string methodName, object parameter, SendMessageOptions options)
    {
        // This object is messaged first, then each child's whole subtree depth-first, in sibling
        // order.
        transform.SendMessage(methodName, parameter, options);
        foreach (Transform child in transform)
        { child.BroadcastMessageRecursively(methodName, parameter, options); }

        return;
    }

    public static void BroadcastMessageRecursively(this Transform transform, string methodName, SendMessageOptions options)
    {
        transform.SendMessage(methodName, options);
        foreach (Transform child in transform)
        { child.BroadcastMessageRecursively(methodName, options); }

        return;
    }


    public static void BroadcastMessageRecursivley(this Transform transform, string methodName, SendMessageOptions options, Action callback)
    {
        // SendMessage runs receivers immediately, so the callback fires only after the whole
        // subtree has been messaged.
        BroadcastMessageRecursively(transform, methodName, options);
        callback();
    }

    public static void BroadcastMessageRecursivley(this Transform transform, string methodName, object parameter, SendMessageOptions options, Action callback)
    {
        // Same ordering as above: the callback runs after every receiver in the subtree has run.
        BroadcastMessageRecursively(transform, methodName, parameter, options);
        callback();
    }

    /// <summary>
    /// Returns true if the target is within the given sphere of radius with a center at the transform.
    /// </summary>
    public static bool TargetWithinRadius(this Transform transform, Transform target, float radius)
    {
        return transform.TargetWithinRadius(target.position, radius);
    }

    /// <summary>
    /// Returns true if the target is within the given sphere of radius with a center at the transform.
    /// </summary>
    public static bool TargetWithinRadius(this Transform transform, Vector3 target, float radius)
    {
        Vector3 dist = transform.position - target;
        // Squared lengths avoid a square root, and the boundary counts as inside: radius 2 accepts
        // a squared distance up to 4.
        if(Vector3.SqrMagnitude(dist) <= (radius * radius))
        { return true; }

        return false;
    }


    /// <summary>
    /// Determines whether the target position is within a circle on X and Z axis with a center at the transform.
    /// </summary>
    public static bool TargetWithinXZRadius(this Transform transform, Transform target, float radius)
    {
        return transform.TargetWithinXZRadius(target.position, radius);
    }

    /// <summary>
    /// Determines whether the target position is within a sphere of elevation 0 with a center at the transform.
    /// </summary>
    public static bool TargetWithinXZRadius(this Transform transform, Vector3 target, float radius)
    {
        // Convert inputs to 2D vectors
        Vector2 thisPosition = new Vector2(transform.position.x, transform.position.z);
        Vector2 targetPosition = new Vector2(target.x, target.z);

        // Check if the squared magnitude of the difference is within the squared radius.
        Vector2 dist = targetPosition - thisPosition;
        // Height is ignored, so a target 100 units above and 1 unit across is inside radius 2.
        if (Vector2.SqrMagnitude(dist) <= (radius * radius))
        { return true; }

        return false;
    }

    /// <summary>
    /// Returns the angle between the this transforms forward vector and the vector from origin to terminus ignoring the Y axis.
    /// </summary>
    public static float LookAngleXZ(this Transform transform, Vector3 position)
    {
        //Get the forward vector of this transform and vector from this transform to target
        Vector3 forward = transform.forward;
        // Only the XZ direction matters; the target's height has no effect on the angle.
        Vector3 dist = position - transform.position;

        // Convert the inputs to 2D vectors
        Vector2 vForward = new Vector2(forward.x, forward.z);
        // Vector2.Angle is unsigned, 0 to 180, so left and right give the same value; a zero
        // vector, such as a target at the same XZ spot, gives 0.
        Vector2 vDist = new Vector2(dist.x, dist.z);
       
        // Get the angle and return.
        return Vector2.Angle(vForward, vDist);        
    }


    /// <summary>
    /// Returns an array of components of type T on this transform and all of its descendants.
    /// </summary>
    public static T[] GetComponentsInChildrenRursively<T>(this Transform transform) where T : Component
    {
        // Order is this transform's components, then each child's subtree depth-first; Transform
        // enumeration also visits inactive children, so their components are included.
        List<T> componentList = new List<T>();

        // Add this Transforms immediate components
        componentList.AddRange(transform.GetComponents<T>());

        // Loop through children adding their components.
        foreach (Transform child in transform)
        {
            if (child != transform)
            { componentList.AddRange(child.GetComponentsInChildrenRursively<T>()); }
        }

        // Return as an array
        return componentList.ToArray();
    }

    /// <summary>
    /// Returns the first found component of type T in child transform of this transform recursively.
    /// </summary>
    public static T GetComponentInChildrenRecursively<T>(this Transform transform) where T : Component
    {
        // Depth-first: a match on this object wins, then each child's full subtree is searched
        // before the next sibling; null when nothing matches.
        T component = transform.GetComponent<T>();
        if (component)
        { return component; }

        // Loop through children searching for the component.
        foreach (Transform child in transform)
        {
            if (child != transform)
            {
                T chComponent = child.GetComponentInChildrenRecursively<T>();
                if(chComponent)
                { return chComponent; }
            }
        }

        return null;
    }

    /// <summary>
    /// Returns an array of all components of type T in the immediate children of this transform.
    /// </summary>
    public static T[] GetComponentsInImmediateChildren<T>(this Transform transform) where T : Component
    {
        // Only direct children are searched; this transform's own components and grandchildren are
        // left out.
        List<T> componentList = new List<T>();

        // Loop through children adding their components.
        foreach (Transform child in transform)
        {
            componentList.AddRange(child.GetComponents<T>());
        }

        // Return as an array
        return componentList.ToArray();
    }

    /// <summary>
    /// Returns an array of all components in the immediate children of this transform.
    /// </summary>
    public static T[] GetComponentsInOnlyImmediateChildren<T>(this Transform transform) where T : Component
    {
        List<T> componentList = new List<T>();

        // Loop through children adding their components.
        foreach (Transform child in transform)
        {
            if (child != transform)
            {
                componentList.AddRange(child.GetComponents<T>());
            }
        }

        // Return as an array
        return componentList.ToArray();
    }
}
