using UnityEngine;

/// <summary>
/// Food and special stamina together form one pool capped by MaxFood. A single StaminaEffect
/// component decides how each cost is split between the two stats.
/// </summary>
public class PlayerStamina : MonoBehaviour, ISavable {

    public UnitStats playerStats;

    // Actions
    public event System.Action staminaChangeEvent;
    public event System.Action specialStaminaUsedEvent;
    public event System.Action normalStaminaUsedEvent;
    public event System.Action newStaminaEffectEvent;
    public event System.Action nonPassiveStaminaUsedEvent;

    private StaminaEffect _staminaEffect;

    public StaminaEffect staminaEffect
    {
        get { return _staminaEffect; }
    }

    /// <summary>
    /// One cost split into a Food part and a SpecialStamina part. The total is the amount actually
    /// removed from the pool.
    /// </summary>
    public struct StaminaChange
    {
        public StaminaChange(float normal)
        {
            this.normal = normal;
            special = 0.0f;
        }

        public StaminaChange(float normal, float special)
        {
            this.normal = normal;
            this.special = special;
        }

        public float total
        {
            get
            {
                return normal + special;
            }
        }

        public float normal;
        public float special;
    }

    public enum StaminaTag
    {
        Sprint,
        Attack,
        Swim,
        Walk,
        Passive
    }

    public static PlayerStamina instance;

    /// <summary>
    /// True while the combined Food and SpecialStamina is above zero, even if one of them is empty.
    /// </summary>
    public bool haveStamina
    {
        get
        {
            float normalStamina = playerStats.GetStat(UnitStat.Food);
            float specialStamina = playerStats.GetStat(UnitStat.SpecialStamina);
            if (normalStamina + specialStamina > 0.0f)
                return true;
            return false;
        }
    }


    /// <summary>
    /// Returns false and changes nothing when the combined pool cannot cover the whole cost.
    /// Partial payment never happens.
    /// </summary>
    public bool UseStamina(float amount, StaminaTag tag)
    {
        StaminaChange staminaChange;

        // Determine the amount(s) of normal and special stamina to use.
        if (staminaEffect)
        {
            // determine change amounts from effect
            staminaEffect.OnUseStamina(amount, tag, out staminaChange);
        }
        else
        {
            // no effect, use normal stamina
            staminaChange = new StaminaChange(amount);
        }

        // Make sure we have enough to cover the cost.
        float curSpecial = playerStats.GetStat(UnitStat.SpecialStamina);
        float curNormal = playerStats.GetStat(UnitStat.Food);
        // The check uses the total, so a split the effect asks for can still succeed by borrowing
        // from the other stat below.
        if (curSpecial + curNormal < staminaChange.total)
        {
            return false;
        }

        // Notify the effect that we're using it (it might get used up, and thus removed).
        if (staminaEffect) staminaEffect.OnUseStaminaEffect();

        // Make sure we have enough in each separate stat to cover cost. If not, we'll
        // convert our required cost to the other stat type.
        float specialRemain = curSpecial - staminaChange.special;
        float normalRemain = curNormal - staminaChange.normal;
        // A shortfall in one stat is moved onto the other. Example: special 3, asked special 5 and
        // normal 2, remain -2, giving special 3 and normal 4.
        if (specialRemain < 0.0f)
        {
            float newSpecial = staminaChange.special + specialRemain;
            float newNormal = staminaChange.normal - specialRemain; // notice how we add a negative
            staminaChange = new StaminaChange(newNormal, newSpecial);
        }
        else if (normalRemain < 0.0f)
        {
            float newNormal = staminaChange.normal + normalRemain;
            float newSpecial = staminaChange.special - normalRemain;
            staminaChange = new StaminaChange(newNormal, newSpecial);
        }


        // use up the stamina
        if (staminaChange.special > 0.0f)
        {
            playerStats.ModifyStat(UnitStat.SpecialStamina, -staminaChange.special);

            if(specialStaminaUsedEvent != null) specialStaminaUsedEvent();
        }
        // This runs even when nothing special was spent, so any call made while SpecialStamina is
        // zero drops the effect.
        if (playerStats.GetStat(UnitStat.SpecialStamina) <= 0.0f)
        {
            // we just used up the last special stamina, so remove the effect
            RemoveStaminaEffect();
        }
        if (staminaChange.normal > 0.0f)
        {
            playerStats.ModifyStat(UnitStat.Food, -staminaChange.normal);

            if(normalStaminaUsedEvent != null) normalStaminaUsedEvent();
        }

        // notify any observers
        if(staminaChangeEvent != null)
        {
            staminaChangeEvent();
        }

        // Passive drains such as hunger and regen are kept out of this event so listeners only see
        // deliberate use.
        if (tag != StaminaTag.Passive && nonPassiveStaminaUsedEvent != null) nonPassiveStaminaUsedEvent();

        return true;
    }

    /// <summary>
    /// Called awake
    /// </summary>
    private void Awake()
    {
        instance = this;
        SaveMaster.RegisterSavable(this);
    }

    /// <summary>
    /// Adds a special stamina food effect. Special food is food that adds a buff for
    /// a certain amount of time, after which it disappears. The first time food is 
    /// added after a buff has expired, the food will be treated as special food. Subsequent
    /// food adds will simply add to the food stat as usual. This can be used as-is from any food
    /// object, or it can be used as a component and the object thrown.
    /// </summary>
    /// <param name="effect">The effect on this food.</param>
    /// <returns>True if effect was succesfuly added, false otherwise.</returns>
    public bool AddStaminaEffect(StaminaEffect effect)
    {
        // A null effect skips the capacity check and falls through to clearing the current effect.
        if (effect != null && !CanAddStamina(effect.staminaAmount))
        {
            return false;
        }

        // Destroy the current effect, if any
        if(_staminaEffect)
        {
            Destroy(_staminaEffect);
        }

        // Add the new effect, if any
        if(effect != null)
        {
            // Convert any remainder special stamina to normal stamina
            ConvertStaminaToNormal();

            playerStats.ModifyStat(UnitStat.SpecialStamina, effect.staminaAmount);

            // notify any observers
            if(staminaChangeEvent != null) staminaChangeEvent();

            // A copy is stored on the player, so the source food object can be destroyed without
            // affecting the buff.
            _staminaEffect = effect.CopyTo(this.gameObject);

            if(newStaminaEffectEvent != null) newStaminaEffectEvent();
            return true;
        }
        else
        {
            _staminaEffect = null;
            return false;
        }
    }

    // Just replaces the existing stamina effect, doesn't convert any existing stamina into special stamina
    public bool AddStaminaEffectPlain(StaminaEffect effect)
    {
        // Destroy the current effect, if any
        if(_staminaEffect)
        {
            Destroy(_staminaEffect);
        }

        // Add the new effect, if any
        if(effect != null)
        {
            _staminaEffect = effect.CopyTo(this.gameObject);

            if(newStaminaEffectEvent != null) newStaminaEffectEvent();
            return true;
        }
        else
        {
            _staminaEffect = null;
            return false;
        }
    }

    /// <summary>
    /// Removes the special food effect.
    /// </summary>
    public void RemoveStaminaEffect()
    {
        // Destroy the current effect, if any
        if(_staminaEffect)
        {
            // Destroy takes effect at the end of the frame, so the effect's OnTerminate runs then
            // and the field reads as false after that.
            Destroy(_staminaEffect);
        }
    }
    
    /// <summary>
    /// Adds normal stamina. This must be called in SaveMaster before
    /// loading save data, so that things like character creation will
    /// work properly.
    /// </summary>
    public bool AddNormalStamina(float amount)
    {
        if (CanAddStamina(amount))
        {
            playerStats.ModifyStat(UnitStat.Food, amount);

            // notify any observers
            if(staminaChangeEvent != null) staminaChangeEvent();
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Room is measured against Food plus SpecialStamina. Example: 30 plus 10 with max 50 accepts
    /// at most 10 more.
    /// </summary>
    public bool CanAddStamina(float amount)
    {
        // Make sure there is enough room to add the stamina. If food is higher than max, 
        // no food can be added.
        float curSpecialFood = playerStats.GetStat(UnitStat.SpecialStamina);
        float curFood = playerStats.GetStat(UnitStat.Food); // food does not convert into special food unless SpecialStamina is decreased manually.
        float curStamina = curSpecialFood + curFood;
        float foodMax = playerStats.GetStat(UnitStat.MaxFood);
        if(curStamina + amount > foodMax)
        {
            return false;
        } else
        {
            return true;
        }
    }

    public void OnSave(string saveStringPrefix)
    {
        float foodVal = playerStats.GetStat(UnitStat.Food);
        float specialVal = playerStats.GetStat(UnitStat.SpecialStamina);
        // Only the combined total is saved. On load it all comes back as Food and any special
        // portion or effect is not restored.
        PlayerPrefs.SetFloat(saveStringPrefix + "Stamina", foodVal + specialVal);
    }

    // ISavable implementation
    public void OnLoad(string saveStringPrefix)
    {
        if(PlayerPrefs.HasKey(saveStringPrefix + "Stamina"))
        {
            float foodVal = PlayerPrefs.GetFloat(saveStringPrefix + "Stamina");
            playerStats.SetStat(UnitStat.Food, foodVal);

            // notify any observers
            if(staminaChangeEvent != null) staminaChangeEvent();
        }
    }

    public void OnDeleteSave(string prefix)
    {
        PlayerPrefs.DeleteKey(prefix + "Stamina");
        // The SpecialStamina key is cleared here even though OnSave never writes it.
        PlayerPrefs.DeleteKey(prefix + "SpecialStamina");
    }

    // We convert remainder special stamina into normal if the player
    // gets more stamina before the effect wears off. This method expects that the
    // special stamina will be zeroed later in the same call.
    private void ConvertStaminaToNormal()
    {
        // The value is read before zeroing so none of it is lost in the move to Food.
        float specialVal = playerStats.GetStat(UnitStat.SpecialStamina);
        playerStats.SetStat(UnitStat.SpecialStamina, 0.0f);
        playerStats.ModifyStat(UnitStat.Food, specialVal);
    }
}
