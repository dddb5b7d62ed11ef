using UnityEngine;

/// <summary>
/// Keeps the player's money and the info line shown on screen.
/// </summary>
public class GameManager : MonoBehaviour
{
	private void Awake()
	{
		GameManager.Instance = this;
	}

	private void Update()
	{
		if (this.info != string.Empty && Time.time >= this.infoHideTime)
		{
			this.info = string.Empty;
		}
	}

	public void AddMoney(int count)
	{
		this.money += count;
	}

	public void ShowInfo(string text, float time = 2f)
	{
		this.info = text;
		this.infoHideTime = Time.time + time;
	}

	public static GameManager Instance;

	public int money;

	public string info = string.Empty;

	private float infoHideTime;
}
