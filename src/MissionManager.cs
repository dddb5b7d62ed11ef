using UnityEngine;

/// <summary>
/// Shows the current task's line and says whether the game runs in mission mode, whose saves use
/// the "mission_" keys.
/// </summary>
public class MissionManager : MonoBehaviour
{
	private void Awake()
	{
		MissionManager.Instance = this;
	}

	public void SetProgress(string name, string progress)
	{
		this.taskName = name;
		this.taskProgress = progress;
	}

	public void Reset()
	{
		Task task = (Mission.Instance != null) ? Mission.Instance.CurrentTask : null;
		if (task != null)
		{
			task.ResetProgress();
			task.SetProgress(TaskType.None, 0);
		}
	}

	public static MissionManager Instance;

	public bool missionMode;

	public string taskName = string.Empty;

	public string taskProgress = string.Empty;
}
