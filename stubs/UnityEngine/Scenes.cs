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
        readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        internal SceneData Data => data;
        public string name => data?.name;
        public bool isLoaded => data != null && data.isLoaded;

        public bool IsValid() => data != null;

        public GameObject[] GetRootGameObjects()
        {
            SceneData d = data;
            return PlayerLoop.gameObjects.Where(g => g.sceneData == d && g.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<SceneData> scenes = new List<SceneData>();
        static readonly List<(string name, LoadSceneMode mode, SceneData unload, AsyncOperation op)> pending = new List<(string, LoadSceneMode, SceneData, AsyncOperation)>();
        static SceneData active, loading;
        internal static readonly SceneData DontDestroyScene = new SceneData { name = "DontDestroyOnLoad", isLoaded = true };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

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

        public static Scene GetActiveScene() => new Scene(Active);

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                return false;
            }
            active = scene.Data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene(scenes.FirstOrDefault(s => s.name == name));

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            pending.Add((sceneName, mode, null, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            pending.Add((null, LoadSceneMode.Additive, scene.Data, op));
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
            try
            {
                builders[name]();
            }
            finally
            {
                loading = null;
            }
            data.isLoaded = true;
            if (mode == LoadSceneMode.Single)
            {
                active = data;
            }
            sceneLoaded?.Invoke(new Scene(data), mode);
        }

        static void Unload(SceneData data)
        {
            if (!data.isLoaded)
            {
                return;
            }
            foreach (GameObject root in new Scene(data).GetRootGameObjects())
            {
                root.DestroyNow();
            }
            data.isLoaded = false;
            scenes.Remove(data);
            if (active == data)
            {
                active = scenes.FirstOrDefault();
            }
            sceneUnloaded?.Invoke(new Scene(data));
        }

        internal static void ResetScenes()
        {
            scenes.Clear();
            pending.Clear();
            active = null;
        }
    }
}
