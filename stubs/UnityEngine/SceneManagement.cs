// Stand-in for UnityEngine.SceneManagement: a scene is a builder that the host registers under a
// name. Loads and unloads take effect at the end of the frame, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal class Data
        {
            public string name;
            public bool loaded;
        }

        internal Data data;

        public string name => data?.name;
        public bool isLoaded => data != null && data.loaded;
        public bool IsValid() => data != null;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Scene.Data> loaded = new List<Scene.Data>();
        static readonly List<(string name, LoadSceneMode mode)> loads = new List<(string, LoadSceneMode)>();
        static readonly List<Scene.Data> unloads = new List<Scene.Data>();
        internal static Scene.Data active;
        internal static Scene.Data dontDestroy = new Scene.Data { name = "DontDestroyOnLoad", loaded = true };

        /// <summary>Stand-in only: what the scene file holds, built when the scene loads.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        internal static void Reset()
        {
            builders.Clear();
            loaded.Clear();
            loads.Clear();
            unloads.Clear();
            active = null;
            dontDestroy = new Scene.Data { name = "DontDestroyOnLoad", loaded = true };
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!builders.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            loads.Add((sceneName, mode));
        }

        /// <summary>
        /// Returns nothing, whereas Unity's UnloadSceneAsync returns an AsyncOperation for tracking
        /// the unload.
        /// </summary>
        public static void UnloadSceneAsync(string sceneName)
        {
            Scene scene = GetSceneByName(sceneName);
            if (!scene.isLoaded)
                throw new ArgumentException("Scene to unload is invalid");
            unloads.Add(scene.data);
        }

        public static Scene GetSceneByName(string name) => new Scene { data = loaded.FirstOrDefault(s => s.name == name) };

        public static Scene GetActiveScene() => new Scene { data = active };

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
                throw new ArgumentException("SceneManager.SetActiveScene failed; scene '" + scene.name + "' is not loaded and therefore cannot be set active");
            active = scene.data;
            return true;
        }

        internal static void ApplyPending()
        {
            foreach (Scene.Data scene in unloads.ToList())
                Unload(scene);
            unloads.Clear();
            foreach ((string name, LoadSceneMode mode) in loads.ToList())
                Build(name, mode);
            loads.Clear();
        }

        static void Unload(Scene.Data scene)
        {
            foreach (GameObject go in Host.objects.ToList())
                if (go.scene == scene)
                    Host.DestroyNow(go, false);
            scene.loaded = false;
            loaded.Remove(scene);
            if (active == scene)
                active = loaded.FirstOrDefault();
        }

        static void Build(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (Scene.Data scene in loaded.ToList())
                    Unload(scene);
            var data = new Scene.Data { name = name, loaded = true };
            loaded.Add(data);
            if (active == null)
                active = data;
            Host.building = data;
            Host.Run(builders[name]);
            Host.building = null;
            foreach (GameObject go in Host.objects.ToList())
                if (go.scene == data && go.transform.parent == null)
                    Host.AwakeTree(go);
        }
    }
}
