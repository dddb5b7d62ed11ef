using System;
using UnityEngine;

/// <summary>
/// The host's part: builds scene 1, runs its frames and prints once a second what the game shows.
/// </summary>
public static class Program
{
    static string V(Vector3 v) => v.ToString();

    public static void Main()
    {
        // A fixed seed, so each start shows the same walk: the mouse goes from one waypoint to the next.
        UnityEngine.Random.InitState(5);
        Scene1 scene = Scene1.Build();
        MoveAbility move = scene.player.GetAbility<MoveAbility>();
        for (int second = 1; second <= 20; second++)
        {
            // The player walks toward home, turning a little, then stands.
            move.moveDirection = second <= 6 ? new Vector3(0.1f, 0f, 1f) : Vector3.zero;
            EngineHost.Run(1f);
            Console.WriteLine($"t={Time.time:F0}s player {V(scene.player.transform.position)} health {scene.player.GetAbility<Health>().Value:F0}"
                + $" water {scene.player.GetAbility<WaterStat>().Value:F0} | mouse {V(scene.peaceful.transform.position)}"
                + $" | camera {V(Camera.main.transform.position)} | mission \"{MissionManager.Instance.taskName}\" {MissionManager.Instance.taskProgress}"
                + $" | money {GameManager.Instance.money} | info \"{GameManager.Instance.info}\"");
        }
    }
}
