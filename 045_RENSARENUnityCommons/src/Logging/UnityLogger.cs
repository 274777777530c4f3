/*
 * Sends log messages to the Unity console, prefixing each with the local time in short format.
 * Error and Fatal go to LogError, Warning to LogWarning, and Info and Debug to Log. Setting
 * IsEnabled to false silences every level. Debug output also needs the logsDebug flag given to the
 * constructor.
 */
using System;
using RENSAREN.Core.Compability.Interfaces.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Logging
{
    public class UnityLogger : ILogger
    {
        private readonly bool mLogsDebug;

        public UnityLogger(bool logsDebug)
        {
            this.mLogsDebug = logsDebug;
            IsEnabled = true;
        }

        public void Error(LogMessage message)
        {
            if (!IsEnabled) return;
            UnityEngine.Debug.LogError(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public void Warning(LogMessage message)
        {
            if (!IsEnabled) return;
            UnityEngine.Debug.LogWarning(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public void Info(LogMessage message)
        {
            if (!IsEnabled) return;
            UnityEngine.Debug.Log(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public void Debug(LogMessage message)
        {
            // Debug is the only level gated by the constructor flag as well as IsEnabled.
            if (!IsEnabled || !mLogsDebug) return;
            UnityEngine.Debug.Log(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public void Fatal(LogMessage message)
        {
            if (!IsEnabled) return;
            // Fatal looks the same as Error in the Unity console.
            UnityEngine.Debug.LogError(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public bool IsEnabled { get; set; }
    }
}
