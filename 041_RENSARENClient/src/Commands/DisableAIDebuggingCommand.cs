/*
 * Console command that turns AI turn debugging off and restores AI threading to the value
 * EnableAIDebuggingCommand saved when debugging was switched on.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class DisableAIDebuggingCommand : RENSAREN.Core.Compatibility.CommandProcessing.ACommand
    {
        public override void Execute(RENSAREN.Core.Compatibility.CommandProcessing.ICommandContext context)
        {
            // Returning early keeps the saved threading value from being reapplied while debugging
            // is already off, which would otherwise overwrite a threading state changed since
            // then.
            if (!AISystem.Debugging)
            {
                Logger.Default.Warning("AI Turn Debugging already disabled.");
                return;
            }

            AISystem.Debugging = false;
            AISystem.Threading = EnableAIDebuggingCommand.AIThreadingWasEnabled;

            Logger.Default.Warning(
                $"AI Turn Debugging disabled. AI threading reset to former value ({EnableAIDebuggingCommand.AIThreadingWasEnabled})");
        }

        public override string GetUsage()
        {
            return "DisableAIDebuggingCommand: Disables AI Debugging";
        }
    }
}
