using UnityEngine;


public class TurnOffCharacterControllerCollisions : MonoBehaviour {

    void Start()
    {
        // Requires a CharacterController on this object.
        CharacterController c = GetComponent<CharacterController>();
        c.detectCollisions = false;
    }

}
