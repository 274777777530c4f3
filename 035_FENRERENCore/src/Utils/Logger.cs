using System;

namespace FENREREN.Core.Utils{
    
    internal static class Logger
    {
        #region 02.LoggerDefinitions

        [Flags]
        public enum DebugLevel {
            DEBUG_CRITICAL = 1,
            DEBUG_ERROR,
            DEBUG_WARN,
            DEBUG_INFO,
            DEBUG_NO_LOG
        }

        /// <summary>
        /// When unset this is 0, which is below every level, so all messages print until a level is
        /// set.
        /// </summary>
        internal static DebugLevel LoggerLevel {get;set;}

        internal static void SetDebugLoggingLevel(DebugLevel nDebugLevel){
            LoggerLevel = nDebugLevel;
        }

        internal static void C (object message,params object[] args)
        {
            LogHelper (message.GetType (), message, args, Logger.DebugLevel.DEBUG_CRITICAL, "[CRITICAL]: ");
        }

        internal static void E (object message,params object[] args)
        {
            LogHelper (message.GetType (), message, args, Logger.DebugLevel.DEBUG_WARN, "[ERROR]: ");
        }

        internal static void W (object message,params object[] args)
        {
            LogHelper (message.GetType (), message, args, Logger.DebugLevel.DEBUG_WARN, "[WARN]: ");
        }

        internal static void I (object message, params object[] args)
        {
            LogHelper (message.GetType (), message, args, Logger.DebugLevel.DEBUG_INFO, "[INFO]: ");
        }

        private static void LogHelper (Type type, object message, object[] args, Logger.DebugLevel level, string prefix)
        {
			// Example: with LoggerLevel at DEBUG_WARN (3), W, E and I (levels 3, 3 and 4) print
			// and C (1) is dropped. DEBUG_NO_LOG (5) drops them all.
			if (LoggerLevel <= level) {
				if (args.Length > 0) {
					UnityEngine.Debug.Log (prefix + string.Format (message.ToString (), args));
				} else {
					if (type == typeof(String)) {
						UnityEngine.Debug.Log (prefix + message);
					} else {
						// A message that is neither a string nor a UnityEngine.Object fails this
						// cast.
						UnityEngine.Debug.Log (prefix, (UnityEngine.Object)message);
					}
				}
			}
        }

        #endregion
    }



}
