// Stand-in for the engine's SceneManager: scenes are built by builders that the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public class Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
        private static readonly List<AsyncOperation> _operations = new List<AsyncOperation>();
        internal static readonly List<Scene> loaded = new List<Scene>();
        internal static readonly Scene dontDestroyScene = new Scene("DontDestroyOnLoad");
        internal static Scene activeScene;

        /// <summary>
        /// The build settings' part: the host names a scene and gives the code that builds it.
        /// </summary>
        public static void Register(string name, Action builder)
        {
            _builders[name] = builder;
        }

        public static Scene GetActiveScene()
        {
            return activeScene ?? new Scene(string.Empty);
        }

        public static Scene GetSceneByName(string name)
        {
            // An unknown name gives null here, where Unity gives a Scene whose IsValid is false.
            return loaded.Find(s => s.name == name);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (scene == null || !loaded.Contains(scene))
            {
                return false;
            }
            activeScene = scene;
            return true;
        }

        /// <summary>
        /// The scene is built before this call returns, unlike Unity, where LoadScene finishes
        /// loading in the next frame.
        /// </summary>
        public static void LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Load(name, mode);
        }

        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation(() => Load(name, mode));
            _operations.Add(op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation(() => Unload(GetSceneByName(name)));
            _operations.Add(op);
            return op;
        }

        internal static void Step()
        {
            foreach (AsyncOperation op in _operations.ToArray())
            {
                if (op.Step())
                {
                    _operations.Remove(op);
                }
            }
        }

        private static void Load(string name, LoadSceneMode mode)
        {
            if (!_builders.TryGetValue(name, out Action builder))
            {
                // Unity logs this message as an error and carries on; here it throws to the
                // caller.
                throw new ArgumentException(string.Format("Scene '{0}' couldn't be loaded because it has not been added to the build settings", name));
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (Scene s in loaded.ToArray())
                {
                    Unload(s);
                }
            }
            Scene scene = new Scene(name);
            loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                activeScene = scene;
            }
            Host.buildingScene = scene;
            try
            {
                Host.Build(builder);
            }
            finally
            {
                Host.buildingScene = null;
            }
        }

        private static void Unload(Scene scene)
        {
            if (scene == null)
            {
                return;
            }
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (go.scene == scene && go.transform.parent == null)
                {
                    Object.DestroyImmediate(go);
                }
            }
            loaded.Remove(scene);
            if (activeScene == scene)
            {
                // The last loaded scene can be unloaded here, leaving no active scene, while Unity
                // refuses to unload its only scene.
                activeScene = loaded.Count > 0 ? loaded[0] : null;
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// A load whose progress rises over a few frames before the scene is built.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        private readonly Action _action;

        internal AsyncOperation(Action action)
        {
            _action = action;
        }

        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal bool Step()
        {
            if (progress < 0.9f)
            {
                progress = Mathf.Min(0.9f, progress + 0.3f);
                return false;
            }
            _action();
            progress = 1f;
            isDone = true;
            return true;
        }
    }
}
