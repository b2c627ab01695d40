/*
 * Makes a shot projectile face its flight direction, and on its first cast hit freezes it,
 * notifies and sticks to the target, alerts AI hearing and plays its sound. The arrow then either
 * becomes loot in a lootable target's item container, and is destroyed once that item changes
 * containers, or stays in the world as an interactable the player can pick up with a chance of
 * recovery. OnShoot must run first, since it enables the collider whose hit drives
 * OnCastCollision.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CastCollider))]
public class Arrow : MonoBehaviour, IDescription
{
    public float halfLength = 0.4f;
    public float hitLoudness = 10;

    public HitMessage hitMessage;

    public GameObject itemPrefab;
    [Range(0, 1)]
    public float retrievableChance = 0.5f;

    /// <summary>
    /// Item placed into a lootable target's container, kept so the handler subscribed to it can
    /// unsubscribe.
    /// </summary>
    private Item _arrowInInventoryItem;

    public void OnShoot()
    {
        // The coroutine loops until OnCastCollision destroys the rigidbody, which ends it.
        StartCoroutine(RotateAlongVelocityVector());
        GetComponent<CastCollider>().EnableCollider();
    }

    public void OnInteract()
    {
        // Rolls against retrievableChance: at 0.5, about half the pickups yield an item. With no
        // itemPrefab the damaged message is shown instead.
        if (itemPrefab && UnityEngine.Random.value <= retrievableChance)
        {
            GameObject itemObject = Instantiate(itemPrefab) as GameObject;
            Item itemComponent = itemObject.GetComponent<Item>();
            if (itemComponent)
            {
                Inventory.instance.AddItem(itemComponent);
                GUIMaster.ShowInfoText("Arrow collected");
            }
        }
        else
        {
            GUIMaster.ShowInfoText("The arrow was too damaged to salvage");
        }
        // Runs on both outcomes, so the stuck arrow is removed whether or not an item was gained.
        Destroy(gameObject);
    }

    public void OnCastCollision(RaycastHit hit)
    {
        //remove motion
        Destroy(rigidbody);

        hit.transform.SendMessage("OnHit", hitMessage, SendMessageOptions.DontRequireReceiver);

        //transfer all effects to collider
        Effect.Transfer(transform, hit.transform);

        //parent to object
        transform.parent = hit.transform;
        // Snaps to the contact point after parenting, so the arrow stays attached as the target
        // moves.
        transform.position = hit.point;

        AIHearing.MakeSound(transform, hitLoudness, AISoundType.IndirectThreat);

        if (audio)
        {
            audio.Play();
        }

        // An arrow with an item, hitting a lootable unit, becomes loot in that unit's container
        // rather than a world interactable.
        LootableGameUnit parentLoot = hit.transform.GetComponentInAncestors<LootableGameUnit>();
        if (parentLoot && itemPrefab)
        {
            //add arrow item as loot to parent game unit!
            GameObject itemObject = Instantiate(itemPrefab) as GameObject;
            Item itemComponent = itemObject.GetComponent<Item>();
            parentLoot.itemContainer.AddItem(itemComponent, out _arrowInInventoryItem);
            if (_arrowInInventoryItem)
            {
                _arrowInInventoryItem.changedItemContainersEvent += OnAddedItemRemovedFromContainer;
            }
        }
        else
        {
            //Let player interact with sticking arrow.
            SphereCollider interactCollider = gameObject.AddComponent<SphereCollider>();
            interactCollider.isTrigger = true;
            gameObject.AddComponent<WorldInteractable>();
        }
    }

    #region IDescription implementation

    public string description
    {
        get
        {
            string desc = "\n";
            desc += hitMessage.description;
            // A chance of 0.5 renders as 50 here.
            desc += "\n" + retrievableChance * 100 + "% RetreiveChance";
            return desc;
        }
    }

    Transform IDescription.transform { get { return transform; } }

    #endregion

    /// <summary>
    /// Fires when the loot item changes containers, so taking the arrow from the target also
    /// removes the visible arrow.
    /// </summary>
    private void OnAddedItemRemovedFromContainer()
    {
        if (_arrowInInventoryItem)
        {
            _arrowInInventoryItem.changedItemContainersEvent -= OnAddedItemRemovedFromContainer;
        }
        Destroy(gameObject);
    }

    private IEnumerator RotateAlongVelocityVector()
    {
        // After one frame, a missing rigidbody is logged and the coroutine ends.
        yield return null;
        if (!rigidbody)
        {
            Debug.LogError("Failed to rotate arrow because it doesn't have a rigid body attached");
            yield break;
        }

        while (rigidbody)
        {
            Vector3 velocityVector = rigidbody.velocity.normalized;
            // A zero velocity normalizes to zero and gives no direction to look along, so the last
            // rotation is kept.
            if (velocityVector != Vector3.zero)
            {
                transform.rotation = Quaternion.LookRotation(velocityVector);
            }
            yield return null;
        }
    }
}
