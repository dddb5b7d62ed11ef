using UnityEngine;

/// <summary>
/// Picks up an item in reach and carries it with the animal, or drops the one it holds.
/// </summary>
public class GrabAbility : ActiveAbility
{
	public override bool CheckItem(GameObject item)
	{
		if (item == null || item == base.animal.gameObject)
		{
			return false;
		}
		base.AddActivator(item);
		return true;
	}

	public override void UncheckItem(GameObject item)
	{
		if (item != this.held)
		{
			base.UncheckItem(item);
		}
	}

	public override void Act()
	{
		base.Act();
		if (this.held != null)
		{
			this.held.transform.parent = null;
			this.SetKinematic(false);
			base.RemoveActivator(this.held);
			this.held = null;
			return;
		}
		this.activators.RemoveAll((Object o) => o == null);
		this.held = (this.activators.Count > 0) ? (this.activators[0] as GameObject) : null;
		base.UpdateState();
		if (this.held != null)
		{
			// Kinematic while carried, so its own physics does not pull it off the animal.
			this.SetKinematic(true);
			this.held.transform.parent = base.animal.transform;
		}
	}

	private void SetKinematic(bool kinematic)
	{
		Rigidbody body = this.held.GetComponent<Rigidbody>();
		if (body != null)
		{
			body.isKinematic = kinematic;
		}
	}

	private GameObject held;
}
