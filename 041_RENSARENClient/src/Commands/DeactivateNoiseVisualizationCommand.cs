/*
 * Console command that hides the noise debug visualization of the current mission's gameworld
 * instance; it takes no arguments.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class DeactivateNoiseVisualizationCommand : ACampaignCommand
    {
        protected override void Execute(RENSAREN.Client.Commands.Contexts.CampaignCommandContext unityClientCommandContext)
        {
            // Without a mission there is nothing to hide, so the command returns without logging.
            if (unityClientCommandContext.Mission == null)
            {
                return;
            }

            unityClientCommandContext.Mission.GameworldInstance.DebugVisualizations.Noise.Visible = false;
        }


        public override string GetUsage()
        {
            return "DeactivateNoiseVisualizationCommand: hides noise visualization";
        }
    }
}
