/*
 * Damages its owner for staying in water, using a PlayerTriggerCollider that reports what the
 * owner touches. AbilityStart finds the Health ability, resolves the Water layer and registers
 * this ability with the trigger. Entering water starts a per-frame coroutine, and leaving it stops
 * the coroutine. Damage begins after 3 seconds and grows with time spent in water. Act passes the
 * ability to AddDeactivator once health reaches zero.
 */
using UnityEngine;
using System.Collections;

public class SinkAbility : PassiveAbility
{
    private Health health;
    private int waterLayer;
    private YieldInstruction yi = new WaitForEndOfFrame();
    private Coroutine sinkCoroutine;
    private bool isSinked = false;
    private float timeInWater;
    public PlayerTriggerCollider trigger;
    public float SinkDamage = 5f;

    public override void AbilityStart()
    {
        base.AbilityStart();
        health = GetAbility<Health>();
        waterLayer = LayerMask.NameToLayer("Water");
        if (trigger)
        {
            // Without this registration the trigger never calls CheckItem or UncheckItem, so
            // sinking never starts.
            trigger.itemCheckers.Add(this);
        }
    }

    public override void Act()
    {
        base.Act();
        if (health.Value <= 0)
        {
            AddDeactivator(this);
        }
    }

    public override bool CheckItem(GameObject item)
    {
        // Without Health the water is not treated as water.
        if (item.layer == this.waterLayer && health != null)
        {
            // isSinked keeps another water contact from restarting the coroutine and resetting the
            // time spent in water.
            if (!this.isSinked)
            {
                if (sinkCoroutine != null)
                {
                    StopCoroutine(this.sinkCoroutine);
                }
                this.isSinked = true;
                this.sinkCoroutine = StartCoroutine(this.SinkProcess());
            }
            return true;
        }
        this.isSinked = false;
        if (this.sinkCoroutine != null)
        {
            StopCoroutine(this.sinkCoroutine);
        }
        return false;
    }

    public override void UncheckItem(GameObject item)
    {
        if (item.layer == this.waterLayer)
        {
            this.isSinked = false;
            if (this.sinkCoroutine != null)
            {
                StopCoroutine(this.sinkCoroutine);
            }
        }
    }

    IEnumerator SinkProcess()
    {
        float extraRate = 0;
        timeInWater = 0;
        // Ends on the frame after isSinked turns false, even if StopCoroutine is not reached.
        while (this.isSinked)
        {
            yield return this.yi;
            var dt = Time.deltaTime;
            timeInWater += dt;
            // The extra per-second rate grows by 0.01 for each second spent in water. After 10
            // seconds, damage per second is SinkDamage * 1.1.
            extraRate += dt * 0.01f;
            // Per-frame damage is SinkDamage times dt times (1 + extraRate). At 60 fps with
            // SinkDamage 5 and no extra rate yet, that is about 0.083 per frame.
            if (timeInWater > 3)
            {
                health.ApplyDamage(SinkDamage * (dt + extraRate * dt), false, true);
            }
        }
    }
}
