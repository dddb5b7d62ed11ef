using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list of tasks done one after another: made at start from the task types and the difficulty,
/// the first one activated.
/// </summary>
public class Mission : MonoBehaviour
{
	private void Awake()
	{
		Mission.Instance = this;
	}

	private void Start()
	{
		this.tasks = new List<Task>();
		foreach (TaskType type in this.taskTypes)
		{
			this.tasks.Add(new Task(type, this.difficulty));
		}
		this.current = -1;
		this.NextTask();
	}

	public Task CurrentTask
	{
		get
		{
			return (this.current >= 0 && this.current < this.tasks.Count) ? this.tasks[this.current] : null;
		}
	}

	public void NextTask()
	{
		this.current++;
		if (this.CurrentTask != null)
		{
			this.CurrentTask.Activate();
		}
	}

	public static void Progress(TaskType type, int count)
	{
		if (Mission.Instance != null && Mission.Instance.CurrentTask != null)
		{
			Mission.Instance.CurrentTask.SetProgress(type, count);
		}
	}

	public static Mission Instance;

	public TaskType[] taskTypes;

	public int difficulty = 5;

	public List<Task> tasks;

	private int current;
}
