/*
 * Console command that turns on AI turn debugging and disables AI threading while it is active.
 * The previous threading state goes into a static field that DisableAIDebuggingCommand reads to
 * restore it. AI turn debugging settings are then ensured for the current gameworld instance.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Visualization.AIDebugging;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class EnableAIDebuggingCommand : ACampaignCommand
    {
        /// <summary>
        /// Threading state captured when debugging was enabled. It is static so the disable
        /// command, a separate object, can read it.
        /// </summary>
        public static bool AIThreadingWasEnabled = false;

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            if (AISystem.Debugging)
            {
                Logger.Default.Warning("AI Turn Debugging already enabled.");
            }
            else
            {
                AISystem.Debugging = true;
                // The old value has to be read before threading is set to false; in the other
                // order the saved value would always be false.
                AIThreadingWasEnabled = AISystem.Threading;
                AISystem.Threading = false;

                Logger.Default.Warning("AI Turn Debugging enabled. AI threading disabled.");
            }

            // The settings are created even when debugging was already on, and they are skipped
            // when there is no mission.
            var instance = unityClientCommandContext.Mission?.GameworldInstance;
            if (instance != null)
            {
                AITurnDebuggingSettings.GetOrCreate(instance);
            }
        }

        public override string GetUsage()
        {
            return "EnableAIDebuggingCommand: Enables AI Turn Debugging";
        }
    }
}
