/*
 * Console command that switches the AI system's info logging on or off. Parse accepts exactly one
 * argument, 'on' or 'off', and stores it. Execute writes it to the static AISystem.InfoLogging
 * flag and logs the new state as a warning.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    /// <summary>
    ///     The most important AI debug information is the AI turn debugging. This command only enables a lot of additional
    ///     logging.
    /// </summary>
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class AwarenessSystemInfoLoggingCommand : RENSAREN.Core.Compatibility.CommandProcessing.ACommand
    {
        /// <summary>
        /// Value chosen by the last successful Parse; it starts as false, so executing without a
        /// parsed argument turns info logging off.
        /// </summary>
        private bool mEnable;

        public override void Execute(RENSAREN.Core.Compatibility.CommandProcessing.ICommandContext context)
        {
            AISystem.InfoLogging = mEnable;
            Logger.Default.Warning($"AI is spouting info logs: {mEnable}");
        }

        public override string GetUsage()
        {
            return "AwarenessSystemInfoLoggingCommand: Get AwrenessSystem Info Logging\n" +
                   "Usage: Param[string] : 'off' or 'on'";
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // The comparison ignores case, so 'ON' or 'Off' are accepted; any other word, such as
            // 'true', makes Parse return false.
            if (string.Equals(arguments[0], "off", System.StringComparison.OrdinalIgnoreCase))
            {
                mEnable = false;
                return true;
            }

            if (string.Equals(arguments[0], "on", System.StringComparison.OrdinalIgnoreCase))
            {
                mEnable = true;
                return true;
            }

            return false;
        }
    }
}
