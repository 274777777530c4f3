/*
 * Loads the scene named LevelName in one of four ways, either on Start when AutoLoad is set or
 * when Trigger is called. Trigger starts a coroutine that waits a frame, logs the request and
 * calls SceneManager only in play mode.
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.SceneManagement;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace Dalvevio.Unity.Utilities
{
    [UsedImplicitly]
    public class LoadLevel : MonoBehaviour
    {
        public enum LoadLevelType
        {
            Standard,
            Additive,
            Async,
            AdditiveAsync,
        }

        public bool AutoLoad = true;
        public LoadLevelType Type = LoadLevelType.Standard;
        /// <summary>
        /// Not shown in the default inspector, but still serialized because it is public.
        /// </summary>
        [HideInInspector]
        public string LevelName;

        void Start()
        {
            if (AutoLoad)
            {
                Trigger();
            }
        }

        public void Trigger()
        {
            StartCoroutine(StartLoadLevel());
        }

        private IEnumerator StartLoadLevel()
        {
            // Defers the load by one frame after Trigger.
            yield return null;

            // Skips loading outside play mode.
            if (Application.isPlaying)
            {
                Logger.Default.Info($"{nameof(LoadLevel)}.{nameof(Trigger)} levelName: {LevelName} type: {Type}");

                if (Type == LoadLevelType.Standard)
                {
                    // A non-additive load replaces every loaded scene, including the one holding
                    // this component.
                    SceneManager.LoadScene(LevelName);
                }
                else if (Type == LoadLevelType.Additive)
                {
                    SceneManager.LoadScene(LevelName, LoadSceneMode.Additive);
                }
                else if (Type == LoadLevelType.Async)
                {
                    // The returned operation is discarded; the scene loads in the background and
                    // activates when ready.
                    SceneManager.LoadSceneAsync(LevelName);
                }
                else if (Type == LoadLevelType.AdditiveAsync)
                {
                    SceneManager.LoadSceneAsync(LevelName, LoadSceneMode.Additive);
                }
            }
        }
    }
}
