/*
 * Defines one mission task with a type, a target count and progress toward it. The constructor
 * sets the count and display name from the type and difficulty. Activate raises the count to at
 * least 1, spawns the target object and sends the first progress text. SetProgress adds progress
 * for matching types, updates MissionManager's text and on completion awards money and asks
 * Mission for the next task.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using uEUtz8534643LCraV951uscf;

[Serializable]
public class Task
{
    public string name;
    bool completed;
    public TaskType type;
    public int difficulty;
    public GameObject targetObject;


    [SerializeField]
    private int progress;
    public int neededProgress = 1;

    public Task(TaskType _type, int _difficulty)
    {
        this.difficulty = _difficulty;
        this.type = _type;

        switch (type)
        {
            case TaskType.Eat:
                // The upper bound is exclusive: difficulty 4 gives 1 to 3.
                neededProgress = Random.Range(1, difficulty);
                name = "Eat " + neededProgress + " times";
                break;
            case TaskType.KillPeacefulAnimal:
                neededProgress = Random.Range(1, difficulty);
                name = "Kill " + neededProgress + " peaceful animals";
                break;
            case TaskType.KillPredator:
                neededProgress = Random.Range(1, difficulty);
                name = "Kill " + neededProgress + " predators";
                break;
            case TaskType.KillBoss:
                name = "Kill Boss";
                neededProgress = 1;
                break;
            // Other types get no name and zero progress needed, which Activate later raises to 1.
            default:
                name = string.Empty;
                neededProgress = 0;
                break;
        }
    }

    public bool Completed
    {
        get
        {
            return completed;
        }
    }

    public void ResetProgress()
    {
        progress = 0;
    }

    /// <summary>
    /// Sets the progress.
    /// </summary>
    /// <returns><c>true</c>, if progress was set, <c>false</c> otherwise.</returns>
    /// <param name="progressType">Progress type.</param>
    /// <param name="count">Count.</param>
    public bool SetProgress(TaskType progressType, int count)
    {
        // Progress of another type leaves the count unchanged, but the text is still sent and
        // completion still checked.
        if (this.type == progressType)
            this.progress += count;
        // Shows "progress/needed", such as "2/3", or an empty string when nothing is needed.
        MissionManager.Instance.SetProgress(name, neededProgress != 0 ? progress.ToString() + "/" + neededProgress.ToString() : String.Empty);

        if (progress >= neededProgress)
        {
            completed = true;
            GameManager.Instance.AddMoney(50);
            Mission.Instance.NextTask();
            return true;
        }
        return false;
    }

    public Task Activate()
    {
        if (neededProgress < 1)
            neededProgress = 1;
        SpawnObjects();
        // A zero-count call of type None adds nothing and only publishes the starting "0/N" text.
        SetProgress(TaskType.None, 0);
        return this;
    }

    void SpawnObjects()
    {
        // The copy is placed at the prefab's own stored position and rotation.
        if (targetObject != null)
            UnityEngine.Object.Instantiate(targetObject, targetObject.transform.position, targetObject.transform.rotation);
    }
}
