// Part of a plain stand-in of Unity's engine: the active scene index (loading a scene changes nothing else).
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public int buildIndex { get; internal set; }
}

public static class SceneManager
{
    internal static int active;
    public static int sceneCountInBuildSettings { get; set; } = 1;
    public static Scene GetActiveScene() => new Scene { buildIndex = active };
    public static void LoadScene(int sceneBuildIndex)
    {
        if (sceneBuildIndex < 0 || sceneBuildIndex >= sceneCountInBuildSettings)
            Debug.LogError("Cannot load scene: invalid scene build index " + sceneBuildIndex);
        else active = sceneBuildIndex;
    }
}
