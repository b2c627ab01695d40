/*
 * Base for item modifiers that add an effect to the player when the item is activated and undo it
 * on deactivation. Both steps run only while the component is enabled and onActivate is set.
 */
using UnityEngine;

public abstract class ItemAffix : MonoBehaviour, IDescription
{
    public bool onActivate = true;

    public void OnActivateItem() {
        if (enabled && onActivate) ApplyEffect();
    }

    public void OnDeactivateItem() {
        if (enabled && onActivate) RemoveEffect();
    }
    public virtual void ApplyEffect() { }

    public virtual void RemoveEffect() { }

    public virtual void ApplyPermanent() { }

    protected virtual void Start(){}

    public virtual string description {
        get {
            return string.Empty;
        }
    }

    Transform IDescription.transform {
        get {
            return transform;
        }
    }
}
