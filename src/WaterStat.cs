/// <summary>
/// A plain Stat, clamped to [0, maxValue]; scene 1 starts it at 50.
/// </summary>
public class WaterStat : Stat
{
}
