/*
 * Heals the animal by regenSpeed per refresh while satiety stays above 0.1, with the rate taken
 * per level from perLevelRegenerationSpeed.
 */
using UnityEngine;

public class RegenerationAbility : PassiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.health = base.GetAbility<Health>();
		this.satiety = base.GetAbility<Satiety>();
	}

	public override void Act()
	{
		base.Act();
		if (this.satiety.Value > 0.1f)
		{
			this.health.Value += this.regenSpeed * base.refreshTime;
		}
	}

	public override void UpdateLevel()
	{
		base.UpdateLevel();
		// The array is indexed by level, so it needs an entry for every level the ability can
		// reach.
		this.regenSpeed = this.perLevelRegenerationSpeed[this.level];
	}

	public float regenSpeed = 0.5f;

	public float[] perLevelRegenerationSpeed;

	private Health health;

	private Satiety satiety;
}
