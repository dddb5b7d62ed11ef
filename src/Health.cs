/// <summary>
/// The creature's health; at 0 it is dead and, unless isUneatable, can be eaten.
/// </summary>
public class Health : Stat
{
	public void ApplyDamage(float damage, bool showDamage, bool canKill)
	{
		base.Value -= damage;
	}

	public bool isUneatable;
}
