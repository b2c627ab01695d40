/*
 * A melee bite that checks reach late. OnAttack schedules DealDamage after damageDelay, which hits
 * the player only if the player is still within attackReach on the XZ plane.
 */
using UnityEngine;


public class SpiderAIAttack : AIAttack
{
    public HitMessage hitMessage;
    public float attackReach = 0.4f;
    public float damageDelay = 0.2f;
    [Range(0, 1)]
    public float poisonChance = 0.5f;

    protected override void OnAttack()
    {
        Invoke("DealDamage", damageDelay);
    }

    private void DealDamage()
    {
        if (transform.TargetWithinXZRadius(Player.instance.transform.position, attackReach))
        {
            OnDealDamage();
        }
    }

    public virtual void OnDealDamage()
    {
        //this is an attack that poisons on melee
        if (Random.value <= poisonChance)
        {
            Effect.TransferChildEffects<Effect>(transform, Player.instance.transform);
        }
        Player.gameUnit.OnGameUnitHit(hitMessage.Copy());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Drops any DealDamage still pending when the spider is destroyed.
        CancelInvoke();
    }
}
