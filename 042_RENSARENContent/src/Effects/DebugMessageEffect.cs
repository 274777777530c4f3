/*
 * Defining VERBOSE keeps the Conditional LogWarning calls compiled in. The effect logs the owning
 * timeline, its message and the current clock second and millisecond as a warning, then finishes.
 */
#define VERBOSE

namespace RENSAREN.Content.Effects
{
    using System;
    using System.Diagnostics;

    public class DebugMessageEffect : BaseEffect
    {
        #region Logging

        [Conditional("VERBOSE")]
        private void LogWarning(string message)
        {
            UnityEngine.Debug.LogWarning(string.Format("DebugMessage.cs:{0}", message));
        }

        #endregion

        public string DebugMessage;

        protected override void EffectExecute()
        {
            // Index 3 is the message and indexes 1 and 2 are the clock values, so the text reads
            // timeline, message, then second:millisecond.
            LogWarning(string.Format("{0} sends {3} @{1}:{2}",
                                     this.OwningTimeline,
                                     DateTime.Now.Second,
                                     DateTime.Now.Millisecond,
                                     DebugMessage));
            Finish();
        }
    }
}
