using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The creature's age: currentAge is ages[level] (the third entry is the adult age), and every
/// age set is raised through SetAgeAction.
/// </summary>
public class AgeAbility : Ability
{
	public override void UpdateLevel()
	{
		base.UpdateLevel();
		this.SetAge(this.ages[this.level]);
	}

	public void SetAge(float age)
	{
		this.currentAge = age;
		if (this.SetAgeAction != null)
		{
			this.SetAgeAction(age);
		}
	}

	public float[] ages = new float[] { 0.5f, 0.75f, 1f };

	public float currentAge;

	public UnityAction<float> SetAgeAction;
}
