/// <summary>
/// Stage of a clutch: not laid, laid and waiting to hatch, hatched.
/// </summary>
public enum EggsState
{
	NotSpawned,
	Spawned,
	Grown
}
