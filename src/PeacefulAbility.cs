/*
 * Sets the path target for a passive animal: Act makes it stand on its own transform or walk to a
 * random waypoint, and Update sends a damaged animal to new waypoints.
 */
using UnityEngine;


public class PeacefulAbility : PassiveAbility
{
    private PathFindAbility pathFinder;
    private Health health;
    bool scared;

    public float standPossibility = 0.5f;

    public override void AbilityStart()
    {
        base.AbilityStart();
        pathFinder = GetAbility<PathFindAbility>();
        health = GetAbility<Health>();
    }

    public override void Act()
    {
        base.Act();
        // Standing needs Random.value above standPossibility and full health, so a value of 0.2
        // gives about 80% standing; any damage always picks a waypoint.
        if (Random.value > standPossibility && health.Value == health.maxValue)
        {
            pathFinder.target = animal.transform;
        }
        else
        {
            pathFinder.target = BotManager.Instance.wayPoints.RandomItem();
        }
    }

    private void Update()
    {
        if (!scared || pathFinder.TargetReached)
        {
            if (health.Value < health.maxValue)
            {
                scared = true;
                pathFinder.target = BotManager.Instance.wayPoints.RandomItem();
            }
        }
    }
}
