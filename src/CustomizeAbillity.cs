/*
 * Picks a customization index at ability start, randomly when none is preset and the owner isn't a
 * player, then applies it through the overridable Set hook.
 */
using UnityEngine;


public class CustomizeAbillity : Ability
{
    public int totalObjects;
    [Header("Customize")]
    public int selected = -1;

    public override void AbilityStart()
    {
        base.AbilityStart();
        if (selected < 0 && !playerAbility)
        {
            selected = Random.Range(0, totalObjects);
        }
        SetCustom(selected);
    }

    public void SetCustom(int set)
    {
        // Only indices at or above totalObjects reset to 0, so with 3 objects, 5 becomes 0;
        // negative values are stored unchanged.
        if(set >= totalObjects)
        {
            set = 0;
        }
        selected = set;
        Set();
    }

    public void SetCustom()
    {
        Set();
    }

    protected virtual void Set()
    {

    }
}
