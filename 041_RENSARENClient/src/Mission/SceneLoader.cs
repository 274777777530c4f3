/*
 * Loads and unloads Unity scenes by name and reports completion through callbacks. Load and
 * LoadAdditive log the request and start a coroutine through the injected coroutine service. The
 * coroutine waits for SceneManager.LoadSceneAsync in single or additive mode, logs the elapsed
 * time and then calls back. Unload runs synchronously and passes its boolean result to the
 * callback.
 */
using RENSAREN.Core.Compatibility.Logging;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using System;
using RENSAREN.Core.Compatibility.Coverage;

using RENSAREN.UnityCommons;

namespace RENSAREN.Client.Mission
{
    [IgnoreForCoverage]
    public class SceneLoader : ISceneLoader
    {
        private const string Name = "LoadLevel";

        private readonly ICoroutineService mCoroutineService;

        public SceneLoader(ICoroutineService coroutineService)
        {
            mCoroutineService = coroutineService;
        }

        public void Load(string levelName, Action callback)
        {
            Logger.Default.Info(string.Format("{0}.{1}: {2}", Name, nameof(Load), levelName));
            mCoroutineService.StartCoroutine(LoadLevelAsync(levelName, callback, UnityEngine.SceneManagement.LoadSceneMode.Single));
        }

        public void LoadAdditive(string levelName, Action callback)
        {
            Logger.Default.Info(string.Format("{0}.{1}: {2}", Name, nameof(LoadAdditive), levelName));
            mCoroutineService.StartCoroutine(LoadLevelAsync(levelName, callback, UnityEngine.SceneManagement.LoadSceneMode.Additive));
        }

        public void Unload(string levelName, Action<bool> callback)
        {
            Logger.Default.Info(string.Format("{0}.{1}: {2}", Name, nameof(Unload), levelName));
            // The synchronous unload returns a boolean, which goes straight to the callback
            // without any waiting.
            var result = UnityEngine.SceneManagement.SceneManager.UnloadScene(levelName);
            Logger.Default.Info("Unloaded level {0}", levelName);
            callback(result);
        }

        private static System.Collections.IEnumerator LoadLevelAsync(string levelName, Action callback, UnityEngine.SceneManagement.LoadSceneMode loadSceneMode)
        {
            var stopWatch = new System.Diagnostics.Stopwatch();
            stopWatch.Start();
            // Yielding the async operation suspends the coroutine until the scene has loaded, so
            // the stopwatch measures the load and callback runs only afterwards.
            yield return UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(levelName, loadSceneMode);
            stopWatch.Stop();
            Logger.Default.Info(string.Format("{0}.{1}: Loaded '{2}' in {3}", Name, nameof(LoadLevelAsync), levelName, stopWatch.Elapsed));
            callback();
        }
    }
}
