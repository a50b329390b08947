// Stands in for Unity's scene manager: the host registers each scene's builder (Unity: the scenes
// in the build settings); a scene loaded by name replaces the loaded one at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new();
    public static string loaded;
    static string next;
    public static void LoadScene(string sceneName)
    {
        if (scenes.ContainsKey(sceneName)) next = sceneName;
        else Debug.Log("Scene '" + sceneName + "' is not registered");
    }
    internal static void Change()
    {
        if (next == null) return;
        Engine.objects.Clear();
        Engine.dying.Clear();
        Engine.started.Clear();
        Engine.touching.Clear();
        loaded = next;
        next = null;
        scenes[loaded]();
    }
}
