/*
 * Opens the merchant window on its containers, after recording this object as the window's current
 * merchant.
 */
using UnityEngine;

//interaction on this gameobject opens all itemcontainers simultaneously
public class Merchant : MonoBehaviour {
    public ItemContainer[] itemContainers;

    void OnInteract() {
        MerchantWindowController.instance.currentMerchantGameobject = gameObject ;
        MerchantWindowController.instance.Toggle(itemContainers);
    }
}
