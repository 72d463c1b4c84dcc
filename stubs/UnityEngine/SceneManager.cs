// Stand-in for UnityEngine.SceneManagement (the Unity engine is not available here): scenes are the
// host's builders by build index; a load takes effect at the end of the frame.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public string path => "Assets/Scenes/" + name + ".unity";
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex) => Engine.PendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName)
        {
            foreach (var s in Engine.Scenes)
                if (s.Value.name == sceneName || new Scene { name = s.Value.name }.path == sceneName) { LoadScene(s.Key); return; }
            throw new ArgumentException("Scene '" + sceneName + "' is not registered with the host.");
        }

        public static Scene GetActiveScene() => new Scene
        {
            buildIndex = Engine.ActiveScene,
            name = Engine.Scenes.TryGetValue(Engine.ActiveScene, out var s) ? s.name : string.Empty
        };

        public static Scene GetSceneAt(int index) => GetActiveScene();

        internal static void RaiseLoaded(Scene s) => sceneLoaded?.Invoke(s, LoadSceneMode.Single);
        internal static void Reset() => sceneLoaded = null;
    }
}
