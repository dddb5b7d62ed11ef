using UnityEngine;

/// <summary>
/// Active while it has an activator and no deactivator. Its button is shown while it is active,
/// and a press (the button's ClickBehaviour sends "Click") acts.
/// </summary>
public class ActiveAbility : Ability
{
	protected override bool ShouldBeActive()
	{
		return this.activators.Count > 0 && base.ShouldBeActive();
	}

	protected override void OnActivate()
	{
		base.OnActivate();
		if (this.button != null)
		{
			this.button.gameObject.SetActive(true);
		}
	}

	protected override void OnDeactivate()
	{
		base.OnDeactivate();
		if (this.button != null)
		{
			this.button.gameObject.SetActive(false);
		}
	}

	// An item leaving the trigger withdraws the activator it gave.
	public override void UncheckItem(GameObject item)
	{
		base.RemoveActivator(item);
	}

	public void Click()
	{
		if (base.IsActive)
		{
			this.Act();
		}
	}

	protected virtual void Update()
	{
	}

	public ClickBehaviour button;
}
