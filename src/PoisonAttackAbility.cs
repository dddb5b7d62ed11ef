/*
 * Poisons nearby enemies: Act hits each opposing animal with a Health ability inside the trigger
 * collider once, records it, plays the particle effect, then starts a coroutine that hits every
 * recorded target five more times, one second apart, before clearing the list. DamageEnemy skips
 * targets already at zero health and pays player kill rewards.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameManagement;

public class PoisonAttackAbility : SuperAttackAbility {
    public ParticleSystem PoisonParticle;
    /// <summary>
    /// Targets of the current poison attack; the IndexOf check in Act keeps each Health here only
    /// once.
    /// </summary>
    private  List<Health> enemyHealths = new List<Health>();
    private YieldInstruction yi = new WaitForSeconds(1f); 
    public override void Act() {
        base.Act();

        foreach (GameObject g in triggerCollider.collidedObjects) {
            if(g == null) continue;
            Animal enemyAnimal = g.GetComponent<Animal>();
            if(enemyAnimal != null && enemyAnimal.side != animal.side ) {
                Health enemyHealth = enemyAnimal.GetAbility<Health>();
                if(enemyHealth != null) {
                    if(enemyHealths.IndexOf(enemyHealth) == -1) {
                        DamageEnemy(enemyHealth);
                        enemyHealths.Add(enemyHealth);
                    }
                }
            }
        }
        if(PoisonParticle != null)
            PoisonParticle.Play();
        StartCoroutine(CheckAttack());
    }
    private IEnumerator CheckAttack() {
        int i=0;
        // Five ticks follow the initial hit, so a target takes six hits: base 10, level 2, add 5
        // gives 20 per hit, 120 overall.
        while(i<5) {
            yield return yi;
            foreach(Health health in enemyHealths) {
                if(health != null) { 
                    DamageEnemy(health);
                }
            }
            i++;
        }
        enemyHealths.Clear();
    }
    private void DamageEnemy(Health enemyHealth) {
        if(enemyHealth.Value <= 0)
            return;
        enemyHealth.ApplyDamage( baseAttackValue + level * addAttackValue, true,true);
        if(playerAbility == true) {
            if(enemyHealth.Value <= 0) {
                // Kill rewards: non-aggressive targets give 25, bosses 100 plus predator and boss
                // progress, other aggressive targets 50.
                if (enemyHealth.GetAbility<AgressiveAbility>() == null) {
                    GameManager.Instance.AddMoney(25);
                    Mission.Progress(TaskType.KillPeacefulAnimal, 1);
                }
                else {
                    if (enemyHealth.GetAbility<BossAbility>() != null) {
                        GameManager.Instance.AddMoney(100);
                        Mission.Progress(TaskType.KillPredator, 1);
                        Mission.Progress(TaskType.KillBoss, 1);
                    }
                    else {
                        GameManager.Instance.AddMoney(50);
                        Mission.Progress(TaskType.KillPredator, 1);
                    }
                }
            }
            attackAbility.ShowEnemyHealth(enemyHealth.Value / enemyHealth.maxValue);
        }
    }
}
