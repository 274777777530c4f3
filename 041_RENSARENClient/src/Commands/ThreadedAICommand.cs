/*
 * Console command that switches AI threading on or off, or only reports its state. Parse accepts
 * zero or one argument and keeps it as raw text. Execute interprets it case-insensitively and logs
 * the usage text for any other word. In every case it then logs the resulting threading state.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class ThreadedAICommand : RENSAREN.Core.Compatibility.CommandProcessing.ACommand
    {
        /// <summary>
        /// Parse with no arguments leaves this unchanged, so on a reused instance the earlier word
        /// is applied again.
        /// </summary>
        private string mArgument;

        public override void Execute(RENSAREN.Core.Compatibility.CommandProcessing.ICommandContext context)
        {
            // A null or empty argument skips the switch and only reports the state.
            if (!string.IsNullOrEmpty(mArgument))
            {
                if (string.Equals(mArgument, "off", System.StringComparison.OrdinalIgnoreCase))
                {
                    AISystem.Threading = false;
                }
                else if (string.Equals(mArgument, "on", System.StringComparison.OrdinalIgnoreCase))
                {
                    AISystem.Threading = true;
                }
                else
                {
                    // An unknown word leaves threading unchanged; the state is still reported
                    // below.
                    RENSAREN.Core.Compatibility.Logging.Logger.Default.Warning(GetUsage());
                }
            }

            RENSAREN.Core.Compatibility.Logging.Logger.Default.Warning($"ThreadedAICommand: AI is running threaded: {AISystem.Threading}");
        }

        public override string GetUsage()
        {
            return "ThreadedAICommand: Execute AI Threaded\n" +
                   "Usage: Param[string] : 'off' or 'on', empty string prints status";
        }

        public override bool Parse(string[] arguments)
        {
            // With no argument the command only reports the state, unless an earlier argument is
            // still stored.
            if (arguments.Length > 1)
            {
                return false;
            }

            if (arguments.Length != 0)
            {
                mArgument = arguments[0];
            }

            return true;
        }
    }
}
