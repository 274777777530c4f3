/*
 * Writes LogMessage to the default logger at the chosen Severity when executed. Completion is
 * reported to the owning timeline from the next Update, not from Execute itself.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.UnityCommons.Effects
{
    public class DebugLogEffect : AVisualEffect
    {
        [UsedImplicitly] public string LogMessage;
        private bool mStarted;

        [UsedImplicitly] public DebugLogSeverity Severity = DebugLogSeverity.Error;

        protected override void Execute()
        {
            // Set before logging so that the following Update reports completion.
            mStarted = true;
            switch (Severity)
            {
                case DebugLogSeverity.Info:
                    Logger.Default.Info(LogMessage);
                    break;
                case DebugLogSeverity.Warning:
                    Logger.Default.Warning(LogMessage);
                    break;
                case DebugLogSeverity.Error:
                    Logger.Default.Error(LogMessage);
                    break;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        private void Update()
        {
            if(!mStarted)
                return;

            // mStarted is cleared so EffectFinished is sent once per execution.
            mStarted = false;
            OwningTimeline.EffectFinished(this);
        }
    }
}
