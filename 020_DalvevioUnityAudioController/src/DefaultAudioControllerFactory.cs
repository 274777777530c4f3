using System;
using Dalvevio.Core.Compatibility.Diagnostic;
using Object = UnityEngine.Object;

namespace Dalvevio.Unity.AudioController
{
    /// <summary>
    /// Builds one shared controller on first use, on a static sound object that lives across scene
    /// loads, and starts it with the volumes the player saved.
    /// </summary>
    public class DefaultAudioControllerFactory : IAudioControllerFactory
    {
        private const string STATIC_SOUND_OBJECT_NAME = "StaticSound";

        private static UnityEngine.GameObject sStaticSoundObject;
        private static AudioController sController;

        public static IAudioController GetController()
        {
            if (sController == null)
            {
                sStaticSoundObject = new UnityEngine.GameObject(STATIC_SOUND_OBJECT_NAME);
                Object.DontDestroyOnLoad(sStaticSoundObject);
                sController = new AudioController(new Core.Unity.GameObject(sStaticSoundObject), new ControllerLogger());
                sController.LoadVolumesFromPlayerPrefs();
            }

            return sController;
        }

        IAudioController IAudioControllerFactory.GetController()
        {
            return GetController();
        }

        /// <summary>
        /// Destroys the static sound object with every sound on it; the next GetController builds a
        /// new controller.
        /// </summary>
        public void Dispose()
        {
            if (sStaticSoundObject != null)
            {
                Object.Destroy(sStaticSoundObject);
            }

            sStaticSoundObject = null;
            sController = null;
        }

        /// <summary>
        /// Hands the controller's warnings to the game's log.
        /// </summary>
        private class ControllerLogger : ILogger
        {
            public ControllerLogger()
            {
                IsEnabled = true;
            }

            public bool IsEnabled { get; set; }

            public void Error(string format, params object[] parameters)
            {
                if (IsEnabled) global::RENSAREN.Core.Compability.Logging.Logger.Error(format, parameters);
            }

            public void Warning(string format, params object[] parameters)
            {
                if (IsEnabled) global::RENSAREN.Core.Compability.Logging.Logger.Warning(format, parameters);
            }

            public void Info(string format, params object[] parameters)
            {
                if (IsEnabled) global::RENSAREN.Core.Compability.Logging.Logger.Info(format, parameters);
            }

            public void Debug(string format, params object[] parameters)
            {
                if (IsEnabled) global::RENSAREN.Core.Compability.Logging.Logger.Debug(format, parameters);
            }

            public void Fatal(string format, params object[] parameters)
            {
                if (IsEnabled) global::RENSAREN.Core.Compability.Logging.Logger.Fatal(format, parameters);
            }
        }
    }
}
