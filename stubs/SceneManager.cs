// Stand-in for Unity's scene loading: a load happens at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name;
}

public static class SceneManager
{
    // The build settings: the host registers the function that builds each scene.
    public static Dictionary<string, Action> builds = new();
    static Scene active;
    static string pending;
    static AsyncOperation operation;

    public static Scene GetActiveScene() => active;

    public static void LoadScene(string name) => LoadSceneAsync(name);

    public static AsyncOperation LoadSceneAsync(string name)
    {
        pending = name;
        return operation = new AsyncOperation();
    }

    internal static void LoadPending()
    {
        if (pending == null)
            return;
        PlayerLoop.objects.ForEach(g => g.destroyed = true);
        PlayerLoop.objects.Clear();
        active.name = pending;
        pending = null;
        builds[active.name]();
        operation.isDone = true;
    }
}
