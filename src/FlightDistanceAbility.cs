/*
 * Keeps a flight distance that UpdateLevel overwrites with the perLevelStats entry at the current
 * level.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlightDistanceAbility : Ability
{
    public float[] perLevelStats;
    public float currentDistance = 0.25f;

    public override void UpdateLevel()
    {
        currentDistance = perLevelStats[level];
    }
}
