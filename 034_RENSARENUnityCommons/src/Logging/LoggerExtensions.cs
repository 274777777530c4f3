/*
 * Extension methods on AVisualEffect that prefix a message with the effect's string form and pass
 * it to Logger.Default at info, warning or error level; the three methods differ only in the
 * level.
 */
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.UnityCommons.Effects;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.UnityCommons.Logging
{
    public static class LoggerExtensions
    {
        public static void TimelineInfoEvent(this AVisualEffect self, string message)
        {
            // No space follows the colon, so an effect whose ToString gives "Fire" and the message
            // "start" are logged as "Fire:start".
            Logger.Default.Info(string.Format("{0}:{1}",self, message));
        }

        public static void TimelineWarningEvent(this AVisualEffect self, string message)
        {
            Logger.Default.Warning(string.Format("{0}:{1}", self, message));
        }

        public static void TimelineErrorEvent(this AVisualEffect self, string message)
        {
            Logger.Default.Error(string.Format("{0}:{1}", self, message));
        }
    }
}
