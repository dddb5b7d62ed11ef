/*
 * Keeps a fatigue value that UpdateLevel overwrites with the perLevelStats entry at the current
 * level.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class FatigueAbility : Ability
{
    public float[] perLevelStats;
    public float currentFatigue = 100;

    public override void UpdateLevel()
    {
        currentFatigue = perLevelStats[level];
    }
}
