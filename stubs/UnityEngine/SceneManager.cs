// Stand-in for Unity's SceneManagement (a plain stand-in): scenes are not files here; the start
// registers each by name, in build index order, as code that builds its root objects. LoadScene
// takes effect at the end of the frame: the old scene's objects are destroyed but the
// DontDestroyOnLoad ones, the new scene is built and woken, then sceneLoaded is raised.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name => handle > 0 ? SceneManager.registered[handle - 1].name : handle < 0 ? "DontDestroyOnLoad" : null;
        public int buildIndex => handle > 0 ? handle - 1 : -1;
        public GameObject[] GetRootGameObjects()
        {
            int h = handle;
            return EngineLoop.LiveObjects().Where(g => g.sceneHandle == h && g.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly List<(string name, Action build)> registered = new List<(string, Action)>();
        internal const int DontDestroyHandle = -1;
        internal static int ActiveHandle;
        static int? pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in only: registers a scene; its build index is its place in the order.</summary>
        public static void RegisterScene(string name, Action build) => registered.Add((name, build));

        public static Scene GetActiveScene() => new Scene { handle = ActiveHandle };
        internal static Scene SceneOf(GameObject g) => new Scene { handle = g.sceneHandle };

        public static void LoadScene(string sceneName) =>
            LoadScene(registered.FindIndex(s => s.name == sceneName) is int i && i >= 0 ? i : throw new ArgumentException($"Scene '{sceneName}' is not registered"));

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void ProcessPending()
        {
            if (pending is int index)
            {
                pending = null;
                foreach (GameObject g in EngineLoop.LiveObjects().Where(g => g.sceneHandle != DontDestroyHandle && g.transform.parent == null))
                {
                    EngineLoop.DestroyNow(g);
                }
                ActiveHandle = index + 1;
                HashSet<GameObject> before = new HashSet<GameObject>(EngineLoop.LiveObjects());
                EngineLoop.Deferred = true;
                try
                {
                    registered[index].build();
                }
                finally
                {
                    EngineLoop.Deferred = false;
                }
                EngineLoop.WakeAll(EngineLoop.LiveObjects().Where(g => !before.Contains(g)));
                sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
            }
        }
    }
}
