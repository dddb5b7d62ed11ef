using UnityEngine;

/// <summary>
/// Eats an eatable item in reach: Satiety goes up by its worth and the item is destroyed.
/// </summary>
public class EatAbility : ActiveAbility
{
	public override bool CheckItem(GameObject item)
	{
		Food checkedFood = Food.Check(item);
		if (checkedFood == null)
		{
			return false;
		}
		this.food = checkedFood;
		base.AddActivator(item);
		return true;
	}

	public override void Act()
	{
		base.Act();
		this.activators.RemoveAll((Object o) => o == null);
		GameObject item = (this.activators.Count > 0) ? (this.activators[0] as GameObject) : null;
		Food eaten = (item != null) ? (Food.Check(item) ?? this.food) : null;
		if (eaten != null)
		{
			Satiety satiety = base.GetAbility<Satiety>();
			if (satiety != null)
			{
				satiety.Value += eaten.worth;
			}
			Object.Destroy(item);
			// Only the player's meals count for its missions.
			if (base.playerAbility)
			{
				Mission.Progress(TaskType.Eat, 1);
			}
		}
		this.food = null;
		base.RemoveActivator(item);
	}

	public Food food;
}
