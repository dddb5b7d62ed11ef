using UnityEngine;

/// <summary>
/// A special attack on the enemies in triggerCollider, dealing baseAttackValue + level * addAttackValue;
/// its button can always be pressed.
/// </summary>
public class SuperAttackAbility : ActiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.attackAbility = base.GetAbility<AttackAbility>();
		base.AddActivator(this);
	}

	public PlayerTriggerCollider triggerCollider;

	public float baseAttackValue = 10f;

	public float addAttackValue = 5f;

	protected AttackAbility attackAbility;
}
