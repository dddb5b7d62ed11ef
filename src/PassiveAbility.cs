using System.Collections;
using UnityEngine;

/// <summary>
/// Active while nothing deactivates it; Act runs every refreshTime while active.
/// </summary>
public class PassiveAbility : Ability
{
	protected virtual void OnEnable()
	{
		base.StartCoroutine(this.ActLoop());
	}

	private IEnumerator ActLoop()
	{
		for (;;)
		{
			yield return new WaitForSeconds(this.refreshTime);
			if (base.IsActive)
			{
				this.Act();
			}
		}
	}
}
