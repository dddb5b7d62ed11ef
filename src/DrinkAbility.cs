/*
 * Lets the owner drink water: the trigger collider passes items to CheckItem and UncheckItem,
 * which add or remove water-layer objects as activators, and each Act raises WaterStat by 20.
 */
using UnityEngine;


public class DrinkAbility : ActiveAbility
{
    public PlayerTriggerCollider trigger;

    private WaterStat stat;
    private LayerMask waterLayer;

    public override void AbilityStart()
    {
        base.AbilityStart();

        trigger.itemCheckers.Add(this);
        // NameToLayer gives a layer index, which is compared directly with GameObject.layer.
        waterLayer = LayerMask.NameToLayer("Water");
        stat = GetAbility<WaterStat>();
    }

    public override void Act()
    {
        base.Act();
        stat.Value += 20f;
    }


    public override bool CheckItem(GameObject item)
    {
        if(item.layer == waterLayer)
        {
            AddActivator(item);
            return true;
        }
        return false;
    }

    public override void UncheckItem(GameObject item)
    {
        if(item.layer == waterLayer)
        {
            RemoveActivator(item);
        }
    }
}
