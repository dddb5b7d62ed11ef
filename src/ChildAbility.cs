using UnityEngine;

/// <summary>
/// A child or egg of the player: food entering its trigger feeds it (parent.Fed), and going
/// unfed for starvingTime makes the parent's brood die, until it grows up.
/// </summary>
public class ChildAbility : Ability
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.childsBirthTime = Time.time;
	}

	public void GrowUp()
	{
		this.grown = true;
		AgeAbility ageAbility = base.GetAbility<AgeAbility>();
		if (ageAbility != null)
		{
			// Started first so its own UpdateLevel cannot later put back the young age.
			ageAbility.ForceStart();
			ageAbility.level = 2;
			ageAbility.SetAge(ageAbility.ages[2]);
		}
	}

	private void Update()
	{
		if (!this.grown && this.parent != null && Time.time > this.childsBirthTime + this.starvingTime)
		{
			// Cleared first so this child makes its parent call AllDie only once.
			MakeChildAbility starvedParent = this.parent;
			this.parent = null;
			starvedParent.AllDie();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		GameObject item = other.gameObject;
		if (!this.grown && this.parent != null && (item.CompareTag("food") || item.CompareTag("specialFood")))
		{
			// Untagged so the same item cannot feed a second child before it is destroyed.
			item.tag = "Untagged";
			Object.Destroy(item);
			this.parent.Fed();
		}
	}

	public Transform home;

	public MakeChildAbility parent;

	public AllyAbility parentFemale;

	public float childsBirthTime;

	public float starvingTime = 60f;

	private bool grown;
}
