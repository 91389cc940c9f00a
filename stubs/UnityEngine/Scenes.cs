// Stand-in for UnityEngine.SceneManagement (Unity's scenes): scenes are filled by builders registered by the host or tests.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    class SceneData
    {
        public string name;
        public bool isLoaded;
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name => data?.name;
        public bool isLoaded => data != null && data.isLoaded;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<(string name, LoadSceneMode mode, SceneData unload, AsyncOperation op)> pending = new List<(string, LoadSceneMode, SceneData, AsyncOperation)>();
        static SceneData active, loading;
        internal static readonly SceneData DontDestroyScene = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void RegisterBuilder(string sceneName, Action builder) => builders[sceneName] = builder;

        internal static SceneData TargetScene => loading ?? Active;

        static SceneData Active
        {
            get
            {
                if (active == null)
                {
                    active = new SceneData { name = "Main", isLoaded = true };
                    scenes.Add(active);
                }
                return active;
            }
        }

        /// <summary>
        /// Any scene is accepted and nothing is returned, whereas Unity's SetActiveScene returns a
        /// bool and refuses a scene that is not loaded.
        /// </summary>
        public static void SetActiveScene(Scene scene) => active = scene.data;

        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name));

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add((sceneName, mode, null, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add((null, LoadSceneMode.Additive, GetSceneByName(sceneName).data, op));
            return op;
        }

        internal static void CompletePending()
        {
            foreach (var p in pending.ToArray())
            {
                pending.Remove(p);
                if (p.unload != null)
                {
                    Unload(p.unload);
                }
                else
                {
                    Load(p.name, p.mode);
                }
                p.op.Complete();
            }
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData s in scenes.ToArray())
                {
                    Unload(s);
                }
            }
            SceneData data = new SceneData { name = name };
            scenes.Add(data);
            loading = data;
            // A name with no registered builder throws here when the pending load completes,
            // whereas Unity logs an error and LoadSceneAsync returns null.
            builders[name]();
            loading = null;
            data.isLoaded = true;
            if (mode == LoadSceneMode.Single)
            {
                active = data;
            }
            sceneLoaded?.Invoke(new Scene(data), mode);
        }

        static void Unload(SceneData data)
        {
            foreach (GameObject root in PlayerLoop.gameObjects.Where(g => g.sceneData == data && g.transform.parent == null).ToArray())
            {
                root.DestroyNow();
            }
            data.isLoaded = false;
            scenes.Remove(data);
            if (active == data)
            {
                active = scenes.FirstOrDefault();
            }
        }

        internal static void ResetScenes()
        {
            scenes.Clear();
            pending.Clear();
            active = null;
        }
    }
}
