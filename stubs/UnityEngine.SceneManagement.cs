// A plain stand-in for Unity's UnityEngine.SceneManagement: the build list of scenes, filled by the
// host with each scene's name and the code that makes its objects, as the scene files would.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single }

public struct Scene
{
    public string name;
    public int buildIndex;
}

public static class SceneManager
{
    public static (string name, Action build)[] buildList;
    internal static int active, asked = -1;

    // A load takes effect at the end of the frame
    public static void LoadScene(int sceneBuildIndex)
    {
        asked = sceneBuildIndex;
    }

    public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
    {
        LoadScene(Array.FindIndex(buildList, s => s.name == sceneName));
    }

    public static Scene GetActiveScene() => new Scene { name = buildList[active].name, buildIndex = active };

    // The engine's part: the scene's objects go and the scene at buildIndex makes its own
    public static void Load(int buildIndex)
    {
        Engine.Clear();
        asked = -1;
        active = buildIndex;
        buildList[buildIndex].build();
    }
}
