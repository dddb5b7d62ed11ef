using UnityEngine;

/// <summary>
/// A stat of the creature: Value is kept in [0, maxValue].
/// </summary>
public class Stat : Ability
{
	public float Value
	{
		get
		{
			return this.value;
		}
		set
		{
			this.value = Mathf.Clamp(value, 0f, this.maxValue);
		}
	}

	public float maxValue = 100f;

	[SerializeField]
	private float value = 100f;
}
