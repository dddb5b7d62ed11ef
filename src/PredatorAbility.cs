/*
 * Lets an animal eat dead animals from another side. CheckItem hands an already dead, eatable
 * animal straight to EatAbility; a living one is queued in itemsToCheck. Act polls the queue and,
 * once a queued animal's health reaches 0 and it is tagged "neutral", retags it as food and passes
 * it to EatAbility and GrabAbility. UncheckItem takes the item off the queue and clears
 * EatAbility's food.
 */
using System.Collections.Generic;
using UnityEngine;

public class PredatorAbility : PassiveAbility
{
	public override void AbilityStart()
	{
		base.AbilityStart();
		this.eatAbility = base.animal.GetAbility<EatAbility>();
		this.grabAbility = base.GetAbility<GrabAbility>();
		this.triggerCollider.itemCheckers.Add(this);
		this.itemsToCheck = new List<Health>();
	}

	public override void Act()
	{
		base.Act();
		foreach (Health health in this.itemsToCheck)
		{
			if (health == null)
			{
				// Removing during foreach would break the enumeration, so the loop stops at once
				// and other entries wait for the next Act.
				this.itemsToCheck.Remove(health);
				break;
			}
			if (health.Value == 0f)
			{
				Animal prey = health.animal;
				Health preyHealth = prey.GetAbility<Health>();
				if (prey.CompareTag("neutral") && preyHealth != null && !preyHealth.isUneatable)
				{
					this.CheckAnimalTag(ref prey);
					if (this.eatAbility != null)
					{
						this.eatAbility.food = Food.Check(prey.gameObject);
						this.eatAbility.CheckItem(prey.gameObject);
					}
					if (this.grabAbility != null)
					{
						this.grabAbility.CheckItem(prey.gameObject);
					}
				}
			}
		}
	}

	private void CheckAnimalTag(ref Animal otherAnimal)
	{
		// Mice become "specialFood", every other animal "food", which replaces the tag the checks
		// above tested.
		if (otherAnimal.CompareTag("mouse"))
		{
			otherAnimal.tag = "specialFood";
		}
		else
		{
			otherAnimal.tag = "food";
		}
	}

	public override bool CheckItem(GameObject item)
	{
		Animal otherAnimal = item.GetComponentInChildren<Animal>(true);
		if (otherAnimal != null && otherAnimal.side != base.animal.side)
		{
			Health otherHealth = otherAnimal.GetAbility<Health>();
			if (otherHealth != null)
			{
				if (otherHealth.Value <= 0f && !otherHealth.isUneatable)
				{
					this.CheckAnimalTag(ref otherAnimal);
					if (this.eatAbility != null)
					{
						this.eatAbility.food = Food.Check(item);
						this.eatAbility.CheckItem(item);
					}
					// A dead animal is not queued; true is returned once it has been handed to
					// EatAbility.
					return true;
				}
				this.itemsToCheck.Add(otherHealth);
			}
		}
		return false;
	}

	public override void UncheckItem(GameObject item)
	{
		base.UncheckItem(item);
		if (this.eatAbility != null && this.eatAbility.RemoveActivator(item))
		{
			this.eatAbility.food = null;
		}
		Animal otherAnimal = item.GetComponentInChildren<Animal>(true);
		if (otherAnimal != null && otherAnimal.side != base.animal.side)
		{
			Health otherHealth = otherAnimal.GetAbility<Health>();
			if (otherHealth != null)
			{
				this.itemsToCheck.Remove(otherHealth);
			}
		}
	}

	public PlayerTriggerCollider triggerCollider;

	private EatAbility eatAbility;

	private GrabAbility grabAbility;

	public bool playerCanMoveAnimals;

	private List<Health> itemsToCheck;
}
