using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.Client.Commands.Contexts;

namespace RENSAREN.Client.Commands
{
    /// <summary>
    /// Leaves the running mission as aborted, so it counts as neither a win nor a loss.
    /// </summary>
    [UsedImplicitly]
    public class LeaveMissionCommand : ACampaignCommand
    {
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            // Without a running mission there is nothing to leave.
            if (unityClientCommandContext.Mission == null)
            {
                unityClientCommandContext.PresentationLayer.PresentStringFeedback("There is no mission to leave");
                return;
            }

            unityClientCommandContext.Mission.LeaveMission(MissionOutcome.Abort);
        }

        public override string GetUsage()
        {
            return "usage: LeaveMission";
        }
    }
}
