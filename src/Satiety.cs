/// <summary>
/// A plain Stat; EatAbility raises it by the worth of each food eaten.
/// </summary>
public class Satiety : Stat
{
}
