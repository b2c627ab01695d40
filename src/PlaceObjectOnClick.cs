/*
 * Clicking the item starts placement through the required sibling PlayerPlaceObject.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerPlaceObject))]
public class PlaceObjectOnClick : ItemClickEffect
{
    protected override void OnApply() {
        GetComponent<PlayerPlaceObject>().StartPlacement();
    }
}
