/*
 * Console command that switches AI info logging on or off. Parse stores the requested state, and
 * Execute writes it to the static AISystem.InfoLogging flag and logs the new value as a warning.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using RENSAREN.Core.Compatibility.CommandProcessing;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly, IgnoreForCoverage]
    public class AIInfoLoggingCommand : ACommand
    {
        private bool mEnable;

        public override void Execute(ICommandContext context)
        {
            AISystem.InfoLogging = mEnable;

            Logger.Default.Warning($"AI is spouting info logs: {mEnable}");
        }

        public override string GetUsage()
        {
            return
"AIInfoLoggingCommand: Get AI Info Logging\nUsage: Param[string] : 'off' or 'on'";
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // Matching ignores case, so 'ON', 'On' and 'on' all enable logging. Any other word
            // makes Parse return false and leaves mEnable unchanged.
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
