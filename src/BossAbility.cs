namespace GameManagement
{
	/// <summary>
	/// Marks a boss; a boss is also a predator (AgressiveAbility).
	/// </summary>
	public class BossAbility : AgressiveAbility
	{
	}
}
