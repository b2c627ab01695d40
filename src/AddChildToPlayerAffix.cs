/*
 * Moves an existing object under the player at the offset while the affix is applied. ApplyEffect
 * records the object's parent, and RemoveEffect deactivates the object and returns it to that
 * parent at zero local position.
 */
using UnityEngine;

public class AddChildToPlayerAffix : ItemAffix {
    public GameObject gameObjectToMove ;
    public Vector3 offset ;
    Transform _initialParent ;

    public override void ApplyEffect() {
        _initialParent = gameObjectToMove.transform.parent ;
        gameObjectToMove.transform.parent = Player.instance.transform ;
        gameObjectToMove.transform.localPosition = offset ;
        gameObjectToMove.SetActive(true);
    }

    public override void RemoveEffect() {
        gameObjectToMove.SetActive(false);
        gameObjectToMove.transform.parent = _initialParent ;
        gameObjectToMove.transform.localPosition = Vector3.zero ;
    }
}
