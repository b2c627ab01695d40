/*
 * On each physics step, if any child float point is underwater, drag is raised once and the added
 * amount is stored; when none are underwater, exactly that amount is taken off again.
 */
using UnityEngine;

// This script will increase the drag on the rigidbody of the
// gameobject that it is attached to when it becomes submerged.
[RequireComponent(typeof(Rigidbody))]
public class WaterDrag : MonoBehaviour {

    public float waterDragScalar = 5;
    public float waterDragAddition;

    FloatPoint2[] floatpoints;
    bool _dragApplied;
    float _dragAmountAdded;

    void Start() {
        floatpoints = GetComponentsInChildren<FloatPoint2>();
    }

    void FixedUpdate() {
        foreach (FloatPoint2 fp in floatpoints) {
            // One underwater point is enough, so the loop stops at the first one found.
            if (fp.isUnderwater) {
                ApplyDrag();
                return;
            }
        }
        RemoveDrag();
    }

    void ApplyDrag() {
        if (!_dragApplied) {
            print ("Applying drag");
            float curDrag = rigidbody.drag;
            // With drag 1, scalar 5 and addition 0, drag becomes 5 and 4 is recorded, so removal
            // returns it to 1.
            float newDrag = curDrag * waterDragScalar + waterDragAddition;
            _dragAmountAdded = newDrag - curDrag;
            rigidbody.drag = newDrag;
            _dragApplied = true;
        }
    }

    void RemoveDrag() {
        if (_dragApplied) {
            print ("removing drag");
            rigidbody.drag -= _dragAmountAdded;
            _dragApplied = false;
        }
    }
}
