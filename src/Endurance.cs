/// <summary>
/// A plain Stat adding nothing, so its value stays in [0, maxValue].
/// </summary>
public class Endurance : Stat
{
}
