using UnityEngine;

/// <summary>
/// Makes the creature follow a leader through its PathFindAbility; Act keeps the target on the
/// leader until a deactivator stops it. A mate once used (iFuckedWithYou) is left neutral.
/// </summary>
public class AllyAbility : PassiveAbility
{
	public override void Act()
	{
		base.Act();
		this.Follow();
	}

	public void SetAlly(Animal leader)
	{
		this.leader = leader;
		this.Follow();
	}

	public void MakeThisAllyNeutral()
	{
		this.leader = null;
		this.iFuckedWithYou = true;
		PathFindAbility pathFind = base.GetAbility<PathFindAbility>();
		if (pathFind != null)
		{
			pathFind.target = null;
		}
	}

	private void Follow()
	{
		PathFindAbility pathFind = base.GetAbility<PathFindAbility>();
		if (this.leader != null && pathFind != null)
		{
			pathFind.target = this.leader.transform;
		}
	}

	public bool iFuckedWithYou;

	private Animal leader;
}
