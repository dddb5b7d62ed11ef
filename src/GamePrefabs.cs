using UnityEngine;

/// <summary>
/// The prefabs the game spawns at run time.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
	private void Awake()
	{
		GamePrefabs.Instance = this;
	}

	public static GamePrefabs Instance;

	public GameObject makeChildParticles;

	public GameObject TarantulaEgg;

	public GameObject childBot;
}
