// Stand-in for the Unity engine (UnityEngine.SceneManagement): loading a scene by name gives an
// empty scene (the objects of the old one are destroyed unless marked DontDestroyOnLoad) and raises
// sceneUnloaded, sceneLoaded and activeSceneChanged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene : IEquatable<Scene>
    {
        internal int mHandle;
        internal static readonly Dictionary<int, (string name, int index, bool loaded)> sInfo = new Dictionary<int, (string, int, bool)>();
        private static int sNextHandle = 1;
        internal static readonly Scene DontDestroyScene = Create("DontDestroyOnLoad", -1);

        internal static Scene Create(string name, int buildIndex)
        {
            var s = new Scene { mHandle = sNextHandle++ };
            sInfo[s.mHandle] = (name, buildIndex, true);
            return s;
        }
        internal int handle { get { return mHandle; } }
        public string name { get { return sInfo.TryGetValue(mHandle, out var i) ? i.name : null; } }
        /// <summary>
        /// path is built from the name under a fixed Assets/Scenes folder in this stub, whereas
        /// Unity gives the scene asset's real path in the project.
        /// </summary>
        public string path { get { return name == null ? "" : "Assets/Scenes/" + name + ".unity"; } }
        public int buildIndex { get { return sInfo.TryGetValue(mHandle, out var i) ? i.index : -1; } }
        public bool isLoaded { get { return sInfo.TryGetValue(mHandle, out var i) && i.loaded; } }
        public bool IsValid() { return sInfo.ContainsKey(mHandle); }
        public int rootCount { get { return GetRootGameObjects().Length; } }
        /// <summary>
        /// Always false in this stub; in the Unity editor, isDirty is true while the scene has
        /// unsaved changes.
        /// </summary>
        public bool isDirty { get { return false; } }
        public GameObject[] GetRootGameObjects()
        {
            var h = mHandle;
            return GameObject.sLive.Where(g => !g.mDestroyed && g.transform.parent == null && g.mScene.mHandle == h).ToArray();
        }
        public void GetRootGameObjects(List<GameObject> roots) { roots.Clear(); roots.AddRange(GetRootGameObjects()); }
        public static bool operator ==(Scene a, Scene b) { return a.mHandle == b.mHandle; }
        public static bool operator !=(Scene a, Scene b) { return a.mHandle != b.mHandle; }
        public bool Equals(Scene other) { return mHandle == other.mHandle; }
        public override bool Equals(object other) { return other is Scene s && Equals(s); }
        public override int GetHashCode() { return mHandle; }
    }

    public static class SceneManager
    {
        private static readonly List<Scene> sScenes = new List<Scene>();
        private static Scene sActive;
        internal static int sLoading;
        /// <summary>Scene names by build index; a host may fill it. A name not in it still loads (index -1 → next free).</summary>
        public static readonly List<string> BuildScenes = new List<string>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount { get { EnsureFirst(); return sScenes.Count; } }
        public static int sceneCountInBuildSettings { get { return BuildScenes.Count; } }

        private static void EnsureFirst()
        {
            if (sScenes.Count > 0) return;
            sActive = Scene.Create(BuildScenes.Count > 0 ? BuildScenes[0] : "Main", 0);
            sScenes.Add(sActive);
        }

        public static Scene GetActiveScene() { EnsureFirst(); return sActive; }
        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded) return false;
            var old = sActive;
            sActive = scene;
            if (old != scene) activeSceneChanged?.Invoke(old, scene);
            return true;
        }
        public static Scene GetSceneAt(int index) { EnsureFirst(); return sScenes[index]; }
        public static Scene GetSceneByName(string name) { EnsureFirst(); return sScenes.FirstOrDefault(s => s.name == name); }
        public static Scene GetSceneByBuildIndex(int index) { EnsureFirst(); return sScenes.FirstOrDefault(s => s.buildIndex == index); }
        public static Scene CreateScene(string sceneName) { EnsureFirst(); var s = Scene.Create(sceneName, -1); sScenes.Add(s); return s; }
        /// <summary>
        /// The stub moves the root of go's hierarchy whatever object is passed, while Unity accepts
        /// only a root GameObject and logs an error when given a child.
        /// </summary>
        public static void MoveGameObjectToScene(GameObject go, Scene scene) { go.transform.root.gameObject.mScene = scene; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { DoLoad(NameOf(sceneBuildIndex), sceneBuildIndex, mode); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { DoLoad(sceneName, IndexOf(sceneName), mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadAsync(NameOf(sceneBuildIndex), sceneBuildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadAsync(sceneName, IndexOf(sceneName), mode); }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadAsync(GetSceneByName(sceneName)); }
        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) { return UnloadAsync(GetSceneByBuildIndex(sceneBuildIndex)); }
        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadAsync(scene); }
        [Obsolete] public static bool UnloadScene(string sceneName) { return Unload(GetSceneByName(sceneName)); }
        [Obsolete] public static bool UnloadScene(int sceneBuildIndex) { return Unload(GetSceneByBuildIndex(sceneBuildIndex)); }
        [Obsolete] public static bool UnloadScene(Scene scene) { return Unload(scene); }

        /// <summary>
        /// An index outside BuildScenes becomes a scene named "Scene" plus the index and still
        /// loads, while Unity logs an error and loads nothing for a build index missing from the
        /// build settings.
        /// </summary>
        private static string NameOf(int index) { return index >= 0 && index < BuildScenes.Count ? BuildScenes[index] : "Scene" + index; }
        private static int IndexOf(string name) { return BuildScenes.IndexOf(name); }

        /// <summary>A load asked for runs at the start of the next frame (as in the engine), or at once outside the loop.</summary>
        private static void DoLoad(string name, int index, LoadSceneMode mode)
        {
            sLoading++;
            if (PlayerLoop.InFrame) PlayerLoop.AtNextFrame(() => Finish(name, index, mode, null));
            else Finish(name, index, mode, null);
        }

        private static AsyncOperation LoadAsync(string name, int index, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            sLoading++;
            // Progress jumps straight to 0.9 and the scene appears on the next frame, whereas
            // Unity raises progress step by step while the scene loads.
            op.progress = 0.9f;
            PlayerLoop.AtNextFrame(() => Finish(name, index, mode, op));
            return op;
        }

        private static void Finish(string name, int index, LoadSceneMode mode, AsyncOperation op)
        {
            EnsureFirst();
            sLoading--;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var old in sScenes.ToList()) Unload(old, true);
            }
            var scene = Scene.Create(name, index);
            sScenes.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                var previous = sActive;
                sActive = scene;
                Time.LevelLoaded();
                activeSceneChanged?.Invoke(previous, scene);
            }
            sceneLoaded?.Invoke(scene, mode);
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (index >= 0) MessageCalls.Invoke(b, "OnLevelWasLoaded", index);
            op?.Finish();
        }

        private static bool Unload(Scene scene) { return Unload(scene, false); }
        private static bool Unload(Scene scene, bool evenLast)
        {
            if (!sScenes.Contains(scene) || (!evenLast && sScenes.Count <= 1)) return false;
            foreach (var root in scene.GetRootGameObjects()) Object.DestroyNow(root);
            sScenes.Remove(scene);
            Scene.sInfo[scene.mHandle] = (scene.name, scene.buildIndex, false);
            sceneUnloaded?.Invoke(scene);
            if (sActive == scene && sScenes.Count > 0) SetActiveScene(sScenes[0]);
            return true;
        }

        private static AsyncOperation UnloadAsync(Scene scene)
        {
            if (!sScenes.Contains(scene)) return null;
            var op = new AsyncOperation();
            PlayerLoop.AtNextFrame(() => { Unload(scene); op.Finish(); });
            return op;
        }
    }
}
