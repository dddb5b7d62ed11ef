// Part of a plain stand-in of Unity's engine: Camera, Debug and Application.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Camera : Behaviour
{
    public float fieldOfView = 60f;
    public int pixelWidth = 1920, pixelHeight = 1080;
    public static Camera main
    {
        get
        {
            foreach (var g in EngineHost.objects)
                if (g.activeInHierarchy && g.CompareTag("MainCamera"))
                    foreach (var c in g.components) if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
            return null;
        }
    }
}

public static class Debug
{
    /// <summary>
    /// These write to the process console, not to Unity's console and log.
    /// </summary>
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    public static void LogException(Exception exception)
    {
        EngineHost.errors.Add(exception);
        Console.Error.WriteLine("Error: " + exception);
    }
}

public static class Application
{
    public static int loadedLevel => SceneManager.active;
    /// <summary>
    /// Always true here; Unity gives false in edit mode.
    /// </summary>
    public static bool isPlaying => true;
}
