/*
 * Console command that sets the bullet simulation debug flag in the current mission's debug
 * context.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class EnableBulletSimulationDebuggingCommand : ACampaignCommand
    {
        protected override void Execute(RENSAREN.Client.Commands.Contexts.CampaignCommandContext unityClientCommandContext)
        {
            // A loaded mission is expected here, because Mission is dereferenced without a null
            // check.
            unityClientCommandContext.Mission.GameworldInstance.MetaSystemsContext.DebugContext
                                 .DebugBulletSimulation = true;
        }

        public override string GetUsage()
        {
            return "EnableBulletSimulationDebuggingCommand: Enables Bullet Simulation Debugging";
        }
    }
}
