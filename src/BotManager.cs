using UnityEngine;

/// <summary>
/// The scene's bot settings: the waypoints that wandering and fleeing bots head for.
/// </summary>
public class BotManager : MonoBehaviour
{
	private void Awake()
	{
		BotManager.Instance = this;
	}

	public static BotManager Instance;

	public Transform[] wayPoints;
}
