using UnityEngine;

/// <summary>
/// What an object is worth to eat, by its tag: "food", or "specialFood" worth more.
/// </summary>
public class Food
{
	public Food(float worth)
	{
		this.worth = worth;
	}

	public static Food Check(GameObject item)
	{
		if (item != null && item.CompareTag("specialFood"))
		{
			return new Food(Food.specialFoodWorth);
		}
		return (item != null && item.CompareTag("food")) ? new Food(Food.foodWorth) : null;
	}

	public float worth;

	public static float foodWorth = 25f;

	public static float specialFoodWorth = 50f;
}
