/*
 * Tracks the on/off state of a component on an Animal. Adding or removing activators and
 * deactivators re-evaluates ShouldBeActive, and the OnActivate or OnDeactivate hook runs only when
 * the result flips. Subclasses override the hooks and the rule itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every ability: finds its Animal at Awake, starts once (ForceStart), and is switched on
/// and off by activators and deactivators, calling OnActivate and OnDeactivate on each change.
/// </summary>
public class Ability : MonoBehaviour
{
	protected virtual void Awake()
	{
		this.animal = base.GetComponentInParent<Animal>();
	}

	protected virtual void Start()
	{
		this.ForceStart();
	}

	public void ForceStart()
	{
		// The flag lets an external ForceStart run before Unity's Start without AbilityStart and
		// UpdateLevel running twice.
		if (this.started)
		{
			return;
		}
		this.started = true;
		this.AbilityStart();
		this.UpdateLevel();
	}

	public virtual void AbilityStart()
	{
		// active starts false, so with no deactivators this first evaluation calls OnActivate.
		this.UpdateState();
	}

	public virtual void Act()
	{
	}

	public virtual void UpdateLevel()
	{
	}

	public virtual bool CheckItem(GameObject item)
	{
		return false;
	}

	public virtual void UncheckItem(GameObject item)
	{
	}

	public T GetAbility<T>() where T : Ability
	{
		// Depends on animal having been found in Awake.
		return this.animal.GetAbility<T>();
	}

	public bool playerAbility
	{
		get
		{
			return this.animal != null && this.animal.GetComponent<Player>() != null;
		}
	}

	public bool IsActive
	{
		get
		{
			return this.active;
		}
	}

	protected virtual bool ShouldBeActive()
	{
		// The base rule reads only deactivators. For example, with two activators and one
		// deactivator, the ability stays off.
		return this.deactivators.Count == 0;
	}

	protected void UpdateState()
	{
		bool shouldBeActive = this.ShouldBeActive();
		// Re-adding an existing source leaves the state unchanged, so no hook repeats.
		if (shouldBeActive != this.active)
		{
			this.active = shouldBeActive;
			if (shouldBeActive)
			{
				this.OnActivate();
			}
			else
			{
				this.OnDeactivate();
			}
		}
	}

	public void AddActivator(Object activator)
	{
		// Each source is stored at most once, so a single Remove fully withdraws it.
		if (!this.activators.Contains(activator))
		{
			this.activators.Add(activator);
		}
		this.UpdateState();
	}

	public bool RemoveActivator(Object activator)
	{
		bool result = this.activators.Remove(activator);
		this.UpdateState();
		return result;
	}

	public void ClearActivators()
	{
		this.activators.Clear();
		this.UpdateState();
	}

	public void AddDeactivator(Object deactivator)
	{
		if (!this.deactivators.Contains(deactivator))
		{
			this.deactivators.Add(deactivator);
		}
		this.UpdateState();
	}

	public bool RemoveDeactivator(Object deactivator)
	{
		bool result = this.deactivators.Remove(deactivator);
		this.UpdateState();
		return result;
	}

	protected virtual void OnActivate()
	{
	}

	protected virtual void OnDeactivate()
	{
	}

	public Animal animal;

	public int level;

	public float refreshTime = 0.1f;

	public List<Object> activators = new List<Object>();

	public List<Object> deactivators = new List<Object>();

	private bool active;

	private bool started;
}
