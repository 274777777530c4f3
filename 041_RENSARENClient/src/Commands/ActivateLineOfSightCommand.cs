/*
 * Campaign command that flips the visibility of the gameworld's line-of-sight debug visualization
 * and then redraws it, so running it twice hides the drawing again.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly, IgnoreForCoverage]
    public class ActivateLineOfSightCommand : ACampaignCommand
    {
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            // Does nothing when no mission is loaded.
            if (unityClientCommandContext.Mission == null)
                return;

            var lineOfSightVisualization =
                unityClientCommandContext.Mission.GameworldInstance.DebugVisualizations.LineOfSight;
            lineOfSightVisualization.Visible = !lineOfSightVisualization.Visible;

            // UpdateAll runs after every toggle, both when showing and when hiding.
            lineOfSightVisualization.UpdateAll();
        }

        public override string GetUsage()
        {
            return "ActivateLineOfSightCommand: Draws line of sight";
        }
    }
}
