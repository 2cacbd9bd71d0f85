// Stand-in for Unity's SceneManager: a load happens at the end of the frame and asks the host (Engine.BuildScene) for the objects.
using System;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => LoadScene(Engine.SceneNames[sceneBuildIndex]);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex);
            var op = new AsyncOperation();
            Engine.pendingLoads.Add(op);
            return op;
        }
    }
}
