/// <summary>
/// Kinds of mission task; None is passed when progress is reset.
/// </summary>
public enum TaskType
{
	None,
	Eat,
	KillPeacefulAnimal,
	KillPredator,
	KillBoss,
	MoveFemaleToHome,
	MakeAChild,
	GrowAChild
}
