/*
 * Logs the object's name when DoClickEffect sends OnClickEffect to this object.
 */
using UnityEngine;

//example effect triggered on click of item
public class PrintOnClickEffect : MonoBehaviour {

    public void OnClickEffect() {
        print(name+" was clicked");
    }
}
