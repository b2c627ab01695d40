/*
 * At start, turns off collisions between this object's CharacterController and other bodies and
 * controllers.
 */
using UnityEngine;


public class TurnOffCharacterControllerCollisions : MonoBehaviour {

    void Start()
    {
        CharacterController controller = GetComponent<CharacterController>();
        controller.detectCollisions = false;
    }

}
