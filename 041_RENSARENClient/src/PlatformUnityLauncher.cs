/*
 * Boots the platform layer inside Unity and adapts Unity services to the platform's application
 * interface. PlatformUnityLauncher survives scene loads. In Awake it installs the logger,
 * initialises the campaign runtime platform with itself as coroutine host, wraps that platform in
 * a GameApplication and builds the Platform from it. Start disables the splash screen and
 * OnDestroy disposes the Platform.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons;
using RENSAREN.UnityCommons.Logging;
using UnityEngine;
using Debug = UnityEngine.Debug;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client
{
    /// <summary>
    /// Forwards quitting to the runtime platform and coroutines to the injected service, and
    /// exposes Unity's streaming assets path and game time.
    /// </summary>
    [UsedImplicitly]
    public class GameApplication : IApplication
    {
        private readonly RuntimePlatforms.IRuntimePlatform mRuntimePlatform;
        private readonly ICoroutineService mCoroutineService;

        public GameApplication(RuntimePlatforms.IRuntimePlatform runtimePlatform, ICoroutineService coroutineService)
        {
            mRuntimePlatform = runtimePlatform;
            mCoroutineService = coroutineService;
        }

        public string StreamingAssetsPath => Application.streamingAssetsPath;

        public void QuitGame()
        {
            mRuntimePlatform.QuitGame();
        }

        public bool IsLoading { get; set; }

        public void StartCoroutine(IEnumerator routine)
        {
            mCoroutineService.StartCoroutine(routine);
        }

        private IEnumerator NextFrameCoroutine(Action action)
        {
            yield return null;
            action?.Invoke();
        }

        /// <summary>
        /// The action runs one frame later; a null action just ends the coroutine.
        /// </summary>
        public void ExecuteNextFrame(Action action)
        {
            StartCoroutine(NextFrameCoroutine(action));
        }

        public float Time => UnityEngine.Time.time;
    }

    [UsedImplicitly]
    public class PlatformUnityLauncher : MonoBehaviour, IPlatformUnityLauncher, ICoroutineService
    {
        private IPlatform mPlatform;
        private GameApplication mAppliation;

        public IPlatform Platform
        {
            get { return mPlatform; }
        }

        [UsedImplicitly]
        private void Awake()
        {
            // Keeps the launcher, and the Platform it owns, alive across scene loads, so OnDestroy
            // runs only when this object itself is destroyed.
            DontDestroyOnLoad(gameObject);
            // Installed first so every later startup step can log.
            var logger = new UnityLogger {IsEnabled = true};
            Logger.Default = logger;
            Logger.Default.Info(string.Format("{0}.{1}(): Starting Platform", "PlatformUnityLauncher", "Awake"));

            // The runtime platform must exist before GameApplication, which reads
            // CampaignRuntimePlatform.Instance.
            RuntimePlatforms.CampaignRuntimePlatform.Initialize(new RuntimePlatforms.RuntimePlatformFactory(this, AnApplicationEnvironment.Current));
            mAppliation = new GameApplication(RuntimePlatforms.CampaignRuntimePlatform.Instance, this);
            mPlatform = new Dalvevio.Platform.Platform(mAppliation);
            PlatformErrorMessages.Init(mPlatform.PlatformName);
        }

        [UsedImplicitly]
        private void OnDestroy()
        {
            mPlatform.Dispose();
        }

        [UsedImplicitly]
        private void Start()
        {
            mPlatform.DisableSplashScreen();
        }

        private static bool InitializeAppConfig()
        {
            // Points ConfigurationManager at app.config in streaming assets by replacing, via
            // reflection, the private cfg field of its private configSystem. Returns false,
            // changing nothing, if either field is missing.
            string configFilePath = Application.streamingAssetsPath + "/app.config";

            var map = new ExeConfigurationFileMap {ExeConfigFilename = configFilePath};
            var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            var field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);

            if (field != null)
            {
                object configSystem = field.GetValue(null);

                Logger.Debug.Info("ConfigSystem type = " + configSystem.GetType().ToString());

                FieldInfo cfgFieldInfo = configSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance);

                if (cfgFieldInfo != null)
                {
                    cfgFieldInfo.SetValue(configSystem, config);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Calls to this are dropped unless DEBUG is defined; the trace listener is added even if
        /// config setup fails.
        /// </summary>
        [Conditional("DEBUG")]
        private static void AttachUnityTracer()
        {
            if (!InitializeAppConfig())
            {
                Logger.Debug.Warning("Failed to initialize AppConfig");
            }

            Trace.Listeners.Add(new UnityTraceListener());
        }

        /// <summary>
        /// Explicit so the interface can return the Coroutine; the inner call binds to
        /// MonoBehaviour.StartCoroutine, not back here.
        /// </summary>
        Coroutine ICoroutineService.StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine);
        }
    }
}
