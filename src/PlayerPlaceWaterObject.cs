/*
 * Water variant of placement: the preview rests on solid ground above sea level when the camera
 * ray hits it, otherwise on the ocean surface where the ray crosses sea level. A spot passes only
 * if the base conditions hold and no OverlapSphere on the preview touches any collider.
 */
using UnityEngine;

public class PlayerPlaceWaterObject : PlayerPlaceObject {

    protected override Vector3 GetIntersectPoint()
    {
        // ocean stuff
        float seaLevel = OceanMaster.seaLevel;

        Ray ray = new Ray(Framework.mainCamera.transform.position, Framework.mainCamera.transform.forward);

        RaycastHit hit;
        int layerMask = LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer);
        // Solid hits count only within 40 units and above sea level; anything lower falls through
        // to the sea-plane test.
        if (Physics.Raycast(ray, out hit, 40, layerMask))
        {
            if (hit.point.y > seaLevel)
            {
                return hit.point;
            }
        }

        Plane plane = new Plane(Vector3.up, new Vector3(0, seaLevel, 0));

        float dist;
        // The crossing must be in front of the camera and nearer than maxDistance.
        if (plane.Raycast(ray, out dist) && dist < maxDistance)
        {
            Vector3 p = ray.GetPoint(dist);
            // The crossing lies on flat sea level, so y is replaced with the wave height at that
            // point.
            float height = OceanMaster.HeightAtGlobalLoc(p);
            return new Vector3(p.x, height, p.z);
        }

        return Vector3.zero;
    }

    protected override bool CheckInternalConditions(object o)
    {
        if (base.CheckInternalConditions(o))
        {
            if (_refTransform)
            {
                GameObject go = o as GameObject;
                if (go)
                {
                    // Any sphere with at least one overlapping collider rejects the spot; with no
                    // spheres the spot passes.
                    OverlapSphere[] spheres = go.GetComponentsInChildren<OverlapSphere>();

                    foreach (OverlapSphere s in spheres)
                    {
                        Collider[] overlaps = s.GetCollidersInSphere();

                        if (overlaps.Length > 0)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }
        print("defaultFail");
        return false;
    }
}
