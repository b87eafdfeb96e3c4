// Stand-in for UnityEngine.SceneManagement: loading a scene runs the builder that the host registered for it.

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public static class SceneManager
{
    public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
}
