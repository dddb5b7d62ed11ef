using UnityEngine;

/// <summary>
/// Marks the player's animal.
/// </summary>
public class Player : MonoBehaviour
{
	private void Awake()
	{
		Player.Instance = this;
	}

	public static Player Instance;
}
