// Stand-in for Unity's UnityEngine.SceneManagement (not the engine): loads are carried out by Engine at the end of a frame.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        static readonly Scene none = new Scene { name = "", buildIndex = -1 };
        static Scene active = none;

        /// <summary>Told after a load, when the host lays out the scene's objects.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = Engine.scenes[sceneBuildIndex];

        internal static void Activate(string name)
        {
            if (!Engine.scenes.Contains(name)) Engine.scenes.Add(name);
            active = new Scene { name = name, buildIndex = Engine.scenes.IndexOf(name) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = none;
            sceneLoaded = null;
        }
    }
}
