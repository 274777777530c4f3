/*
 * Writes log messages to the Unity console with the local short time as a prefix. Error and Fatal
 * go to Debug.LogError, Warning to Debug.LogWarning, and Info and Debug to Debug.Log. Every level
 * returns early when IsEnabled is false, and the Debug level is also dropped when the logger was
 * built with logsDebug false.
 */
using System;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;

namespace RENSAREN.UnityCommons.Logging
{
    /// <summary>
    /// use this class only in the Unity3D project
    /// </summary>
    public class UnityLogger : ALogger, RENSAREN.Core.Compability.Interfaces.Logging.ILogger
    {
        /// <summary>
        /// Defaults to true, so the parameterless constructor logs the Debug level; being readonly,
        /// it is fixed once construction ends.
        /// </summary>
        private readonly bool mLogsDebug = true;

        #region constructor

        public UnityLogger()
        {
            // The bool constructor chains here first, so both constructors leave the logger
            // enabled.
            IsEnabled = true;
        }

        /// <summary>
        /// logsDebug false drops the Debug level; the other levels are written either way.
        /// </summary>

        public UnityLogger(bool logsDebug) : this()
        {
            this.mLogsDebug = logsDebug;
        }

        #endregion

        #region interface implementations

        public override void Error(LogMessage message)
        {
            if (!IsEnabled)
            {
                return;
            }
            // Gives, for example, "14:05: text", with the time in the current culture's short
            // format.
            UnityEngine.Debug.LogError(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public override void Warning(LogMessage message)
        {
            if (!IsEnabled)
            {
                return;
            }
            UnityEngine.Debug.LogWarning(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public override void Info(LogMessage message)
        {
            if (!IsEnabled)
            {
                return;
            }
            UnityEngine.Debug.Log(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }

        public override void Debug(LogMessage message)
        {
            // Both flags are checked, so a disabled logger drops Debug even when mLogsDebug is
            // true.
            if (!IsEnabled || !mLogsDebug)
            {
                return;
            }
            UnityEngine.Debug.Log(string.Format("{0}: {1}",DateTime.Now.ToShortTimeString(), message));
        }

        public override void Fatal(LogMessage message)
        {
            if (!IsEnabled)
            {
                return;
            }
            UnityEngine.Debug.LogError(string.Format("{0}: {1}", DateTime.Now.ToShortTimeString(), message));
        }
        #endregion
    }
}
