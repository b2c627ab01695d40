using UnityEngine;

/// <summary>
/// Base class for stamina effects that add temporary functionality to the player's
/// food when the player is running low on normal food. To use this class, simply add
/// it as a component to a food item and then throw it away. It will be instantiated
/// on the player, and specify its effect.
/// </summary>
public class StaminaEffect : MonoBehaviour, ISavable, IDescription
{
    public int id; // probably would be easier to choose name from a drop-down

    public Color color = Color.green;

    // the amount of stamina to add when this effect is used
    public float staminaAmount = 20.0f;

    // If true, this effect will always use the effect when useSpecialStamina
    // is called, otherwise it will act like normal food if the type is in the
    // literalTypes list.
    public bool alwaysUseSpecial = true;

    // The types of literal stamina that this effect should be used for if
    // the player is low on stamina overall. For instance, if you add Walking
    // to the literalTypes list, this special food will kick in if the player
    // is low and they are walking. The player will still be able to do literally
    // anything else with normal food, however, until standard stamina runs out altogether.
    // For instance, if the player sprints all the way past 'walking', until they
    // get to 'sprinting', they would be using normal food.
    public PlayerStamina.StaminaTag[] staminaTags;

    private bool isInitialized = false;

    // Use basic special stamina rules by default.
    // may use the tag to determine stamina usage.
    public virtual bool OnUseStamina(float amount, PlayerStamina.StaminaTag tag, out PlayerStamina.StaminaChange staminaChange)
    {
        // A null staminaTags array would throw here, so copies must carry an array.
        foreach (PlayerStamina.StaminaTag stag in staminaTags)
        {
            if (stag == tag)
            {
                staminaChange =  new PlayerStamina.StaminaChange(0.0f, amount);
                return true;
            }
        }

        staminaChange = new PlayerStamina.StaminaChange(amount, 0.0f);
        return true;
    }

    // Not all subclasses will override this.
    public virtual void OnUseStaminaEffect() {}

    /// <summary>
    /// Only initialized copies run OnTerminate when destroyed, so the template on the food item
    /// never applies or reverts its buff.
    /// </summary>
    public void Initialize()
    {
        isInitialized = true;
        OnInitialize();
    }

    public virtual StaminaEffect CopyTo(GameObject go)
    {
        // Add a component of the correct type to the new go
        StaminaEffect newEffect = AddCopyToGO(go);

        // copy base member variables
        newEffect.color = this.color;
        newEffect.staminaAmount = this.staminaAmount;
        // The array is shared by reference with the source and is not cloned.
        newEffect.staminaTags = staminaTags;

        newEffect.Initialize();
        return newEffect;
    }

    //
    // ISavable implementation
    //
    public void OnSave(string prefix) { }

    public void OnLoad(string prefix) { }

    public void OnDeleteSave(string prefix) { }

    //
    // IDescription implementation
    //
    public virtual string description
    {
        get { return staminaAmount + " special food\n"; }
    }

    Transform IDescription.transform
    {
        get { return base.transform; }
    }

    private void OnDestroy()
    {
        if(isInitialized)
        {
            OnTerminate();
        }
    }

    protected virtual void OnInitialize()
    {
        Debug.Log("init special stamina");
    }

    protected virtual void OnTerminate()
    {
        Debug.Log("terminating special stamina");
    }

    // this class shouldn't be editor instantiated
    protected virtual StaminaEffect AddCopyToGO(GameObject go)
    {
        return go.AddComponent<StaminaEffect>();
    }
}
