using UnityEngine;

/// <summary>
/// The animal's attack; shows the health left to the enemy it hit on enemyHealthBar.
/// </summary>
public class AttackAbility : Ability
{
	public void ShowEnemyHealth(float fraction)
	{
		if (this.enemyHealthBar != null)
		{
			this.enemyHealthBar.gameObject.SetActive(true);
			this.enemyHealthBar.fillAmount = Mathf.Clamp01(fraction);
		}
	}

	public StatBar enemyHealthBar;
}
