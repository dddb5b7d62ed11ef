/*
 * Tests the mission flow: an Eat task counts only its own type, Reset zeroes progress, and
 * completing a task pays money and moves on to the next task, whose target object is switched on.
 * A second test checks the timed info line and the colour fade. Eat sends food through EatAbility
 * the same way a real meal would arrive.
 */
using UnityEngine;
using Xunit;

public class MissionTests : WorldTest
{
    class Marker : MonoBehaviour { }

    // As PredatorAbility hands a meal to EatAbility, then the Eat button is pressed.
    static void Eat()
    {
        EatAbility eat = Player.Instance.GetComponent<Animal>().GetAbility<EatAbility>();
        eat.CheckItem(new GameObject("Food") { tag = "food" });
        eat.button.PerformClick();
        EngineHost.Frame();
    }

    [Fact]
    public void EatTaskCountsOwnTypeResetsPaysAndMovesOn()
    {
        Scene1.Build();
        Mission m = Mission.Instance;
        MissionManager mm = MissionManager.Instance;
        m.difficulty = 5;
        // With a fixed seed and difficulty 5, the first task's needed count lands between 2 and 4.
        Random.InitState(2);
        var target = new GameObject("Target");
        // The target starts inactive, so FindObjectOfType finds the Marker only after the next
        // task turns the target on.
        target.SetActive(false);
        target.AddComponent<Marker>();
        EngineHost.Frame();
        m.tasks[1].targetObject = target;
        int n = m.tasks[0].neededProgress;
        Assert.InRange(n, 2, 4);
        Assert.Equal(("Eat " + n + " times", "0/" + n), (mm.taskName, mm.taskProgress));
        Eat();
        // Progress of another type does not move the Eat task.
        Mission.Progress(TaskType.KillPredator, 1);
        Assert.Equal("1/" + n, mm.taskProgress);
        mm.Reset();
        Assert.Equal("0/" + n, mm.taskProgress);
        Assert.Null(Object.FindObjectOfType<Marker>());
        for (int i = 0; i < n; i++) Eat();
        Assert.Same(m.tasks[1], m.CurrentTask);
        // Finishing the Eat task pays 50, and the next task shows an empty name and 0/1.
        Assert.Equal(50, GameManager.Instance.money);
        Assert.Equal(("", "0/1"), (mm.taskName, mm.taskProgress));
        Assert.NotNull(Object.FindObjectOfType<Marker>());
    }

    [Fact]
    public void InfoLineHidesAfterItsTimeAndFadeReachesColour()
    {
        Scene1.Build();
        EngineHost.Frame();
        GameManager gm = GameManager.Instance;
        UIController ui = UIController.Instance;
        gm.ShowInfo("hello", 1f);
        ui.FadeTo(Color.red, 1f);
        EngineHost.Run(0.5f);
        Assert.Equal("hello", gm.info);
        // Halfway through the one-second fade, the red channel is about 0.5.
        Assert.Equal(0.5f, ui.fadeColor.r, 1);
        EngineHost.Run(0.6f);
        Assert.Equal("", gm.info);
        Assert.True(ui.fadeColor == Color.red);
    }
}
