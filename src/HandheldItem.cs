/*
 * Moves an item's model between the item and the player's hand. Activation sets the main or off
 * hand's position and rotation, parents the model to that hand with zero local offset, shows the
 * renderers and broadcasts OnActivated. Deactivation puts the model back under the item, hides the
 * renderers and broadcasts OnDeactivated. Start gathers the child renderers, hides them and links
 * the model's HandheldModel to this Item.
 */
using UnityEngine;

public class HandheldItem : MonoBehaviour, IDescription
{
    public HandType handType;
    public Vector3 localHandPosition = Vector3.zero;
    public Vector3 localHandRotation = new Vector3(43, 0, 0);
    public Transform model;
    public Transform rendererTransform;
    public Renderer[] modelRenderers;

    public void OnActivateItem() {

        if (handType == HandType.MainHand) {
            Player.SetHandPosition(localHandPosition);
            Player.SetHandRotation(localHandRotation);

            model.parent = Player.GetHandTransform();
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;

            SetRendererStates(true);
        }
        else {
            Player.SetOffhandPosition(localHandPosition);
            Player.SetOffhandRotation(localHandRotation);

            model.parent = Player.GetOffhandTransform();
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;

            SetRendererStates(true);
        }

        // DontRequireReceiver lets models without an OnActivated method ignore the message instead
        // of raising an error.
        model.BroadcastMessage("OnActivated", SendMessageOptions.DontRequireReceiver);
    }

    public void OnDeactivateItem() {
        model.parent = transform;
        model.transform.localPosition = Vector3.zero;

        SetRendererStates(false);

        model.BroadcastMessage("OnDeactivated", SendMessageOptions.DontRequireReceiver);
    }

    private void Start() {
        modelRenderers = transform.GetComponentsInChildrenRursively<Renderer>();

        SetRendererStates(false);

        var handheldModel = model.GetComponent<HandheldModel>();

        if (handheldModel) {
            handheldModel.item = GetComponent<Item>();
        }
    }

    private void OnDestroy() {
        // While held, the model sits under the hand rather than under this object, so it is
        // destroyed explicitly rather than with this hierarchy.
        if (model) Destroy(model.gameObject);
    }

    private void SetRendererStates(bool newState) {

        if (rendererTransform) rendererTransform.gameObject.SetActive(newState);

        if (modelRenderers != null) {
            foreach (var modelRenderer in modelRenderers) {
                modelRenderer.enabled = newState;
            }
        }
    }

    public string description {
        get {
            // The model leaves the item only while held, so an unheld item has no description, and
            // a held one joins the descriptions of IDescription components directly under the
            // model.
            if (model.parent != transform) {

                string heldDescription = string.Empty;

                var describables = model.gameObject.GetInterfacesInImmediateChildren<IDescription>();

                foreach (var describable in describables) {
                    heldDescription += describable.description;
                }

                return heldDescription;
            }

            return null;
        }
    }

    Transform IDescription.transform {
        get {
            return transform;
        }
    }
}
