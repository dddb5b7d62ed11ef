using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlightDistanceAbility : Ability
{
    public float[] perLevelStats;
    public float currentDistance = 25/100f;

    public override void UpdateLevel()
    {
        // Replaces the field default; perLevelStats must cover every reachable level.
        currentDistance = perLevelStats[level];
    }
}
