/*
 * Console command that clears the bullet simulation debug flag in the current mission's debug
 * context.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class DisableBulletSimulationDebuggingCommand : ACampaignCommand
    {
        protected override void Execute(RENSAREN.Client.Commands.Contexts.CampaignCommandContext unityClientCommandContext)
        {
            // A loaded mission is expected here, because Mission is dereferenced without a null
            // check.
            unityClientCommandContext.Mission.GameworldInstance.MetaSystemsContext.DebugContext
                                 .DebugBulletSimulation = false;
        }

        public override string GetUsage()
        {
            return "DisableBulletSimulationDebuggingCommand: Disable Bullet Simulation Debugging";
        }
    }
}
