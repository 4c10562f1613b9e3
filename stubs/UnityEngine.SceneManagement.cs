// Stand-in for Unity's scene loading, part of the engine stand-in in UnityEngine.cs.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    internal static Scene active;
    internal static string next;

    public static Scene GetActiveScene() { return active; }

    // As in the engine, the scene is loaded at the end of the frame (Engine.Frame).
    public static void LoadScene(string sceneName) { next = sceneName; }
}
