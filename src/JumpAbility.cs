/*
 * Launches the animal's rigidbody up and forward when activated, spending endurance and triggering
 * the jump animation; AbilityStart must run first to cache the components that Act uses.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class JumpAbility : ActiveAbility
{

    public float jumpHeight = 5;
    public float jumpLength = 3;
    public float jumpMultiplier = 1;
    public float[] perLevelMultiplier;

    Rigidbody rb;
    MoveAbility moveAbility;
    Endurance endurance;

    public override void AbilityStart()
    {
        base.AbilityStart();
        endurance = GetAbility<Endurance>();
        moveAbility = GetAbility<MoveAbility>();
        rb = animal.GetComponent<Rigidbody>();
        AddActivator(this);
        UpdateLevel();
    }

    public override void Act()
    {
        base.Act();
        endurance.Value -= 10;
        animal.animator.SetTrigger("jump");
        // Replaces the velocity rather than adding to it: height 5, length 3 and multiplier 1 give
        // 5 up and 3 along the facing direction.
        rb.velocity = (Vector3.up * jumpHeight + animal.transform.forward * jumpLength) * jumpMultiplier;
    }

    public override void UpdateLevel()
    {
        base.UpdateLevel();

        // Non-player abilities and empty tables keep the current multiplier.
        if (playerAbility && perLevelMultiplier != null && perLevelMultiplier.Length > 0)
        {
            jumpMultiplier = perLevelMultiplier[level];
        }
    }
}
