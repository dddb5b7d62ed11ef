/*
 * Keeps a flight speed that UpdateLevel overwrites with the perLevelStats entry at the current
 * level.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlightSpeedAbility : Ability
{
    public float[] perLevelStats;
    public float currentSpeed = 0.2f;

    public override void UpdateLevel()
    {
        currentSpeed = perLevelStats[level];
    }
}
