using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Recruits creatures with an AllyAbility that enter the trigger: a press makes them allies of this
/// animal, and the count is saved ("mission_" key in mission mode) and read back at start.
/// </summary>
public class GetAllysAbility : ActiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.triggerCollider.itemCheckers.Add(this);
		this.alliesCount = PlayerPrefs.GetInt(this.CountKey);
	}

	public override bool CheckItem(GameObject item)
	{
		if (this.Candidate(item) == null)
		{
			return false;
		}
		base.AddActivator(item);
		return true;
	}

	public override void Act()
	{
		base.Act();
		foreach (Object activator in this.activators.ToArray())
		{
			AllyAbility ally = this.Candidate(activator as GameObject);
			if (ally != null)
			{
				ally.SetAlly(base.animal);
				this.allies.Add(ally);
				this.alliesCount++;
			}
		}
		base.ClearActivators();
		PlayerPrefs.SetInt(this.CountKey, this.alliesCount);
		PlayerPrefs.Save();
	}

	private AllyAbility Candidate(GameObject item)
	{
		Animal other = item != null ? item.GetComponentInParent<Animal>() : null;
		if (other == null || other == base.animal)
		{
			return null;
		}
		AllyAbility ally = other.GetAbility<AllyAbility>();
		if (ally == null || ally.iFuckedWithYou || this.allies.Contains(ally) || other.GetAbility<ChildAbility>() != null)
		{
			return null;
		}
		return ally;
	}

	private string CountKey
	{
		get
		{
			return MissionManager.Instance.missionMode ? "mission_alliesCount" : "alliesCount";
		}
	}

	public List<AllyAbility> allies = new List<AllyAbility>();

	public int alliesCount;

	public PlayerTriggerCollider triggerCollider;
}
