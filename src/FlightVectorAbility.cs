/*
 * Keeps a flight vector that UpdateLevel overwrites with the perLevelStats entry at the current
 * level.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlightVectorAbility : Ability
{
    public float[] perLevelStats;
    public float currentVector = 45;

    public override void UpdateLevel()
    {
        currentVector = perLevelStats[level];
    }
}
