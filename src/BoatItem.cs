/*
 * Places a boat in the water where the camera looks when the item is clicked. A physics raycast of
 * up to 40 units rejects aims that hit something above sea level. The camera ray is then
 * intersected with the sea-level plane, and the hit point must lie between minPlacementDistance
 * and maxPlacementDistance, with no collider within radius. The boat spawns there facing the
 * player's rotation turned by rotationDegrees, is recorded as the current boat and is parented
 * under VirtualPosition.
 */
using UnityEngine;

public class BoatItem:Item
{
    public float maxPlacementDistance = 40;
    public float radius = 5;
    public GameObject boatPrefab;
    public float minPlacementDistance;
    public float rotationDegrees;

    protected override void OnClickEffect() {
        SpawnBoatPrefab();
    }

    private void SpawnBoatPrefab() {
        float seaLevel = OceanMaster.seaLevel;
        var ray = new Ray(Framework.mainCamera.transform.position, Framework.mainCamera.transform.forward);

        RaycastHit wallHit;
        int mask = LayerMaskMaster.GetMask(LayerMaskType.PhysicalMinusPlayer);
        if (Physics.Raycast(ray, out wallHit, 40f, mask)) {
            // A hit above sea level means land or an object lies before the water; for example, a
            // shore hit at y=2 with sea level 0 is rejected.
            if (wallHit.point.y > seaLevel) {
                GUIMaster.ShowInfoText("You can only place your boat in water");
                return;
            }
        }

        var plane = new Plane(Vector3.up, new Vector3(0,seaLevel,0));
        float t;
        if (plane.Raycast(ray, out t)) {
            if (t < maxPlacementDistance) {
                if (t < minPlacementDistance) {
                    GUIMaster.ShowInfoText("You are too close to place the boat there");
                    return;
                }

                var target = ray.GetPoint(t);

                var colliders = Physics.OverlapSphere(target, radius);

                if (colliders.Length > 0) {
                    GUIMaster.ShowInfoText("That position is too close to land or another object");
                    return;
                }

                GameObject boat = Instantiate(boatPrefab) as GameObject;
                boat.transform.position = target;
                boat.transform.rotation = Framework.playerTransform.rotation;
                boat.transform.Rotate(Vector3.up, rotationDegrees);

                BoatMaster.currentBoat = boat;

                boat.transform.parent = VirtualPosition.instance.transform;
            }
            else GUIMaster.ShowInfoText("You are too far away to place the boat there");
        }
    } 
}
