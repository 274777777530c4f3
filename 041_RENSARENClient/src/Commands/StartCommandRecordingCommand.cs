/*
 * Campaign command that attaches a new CommandRecorder to the mission commands. If one is already
 * set, it logs an error instead, so an active recording is not replaced.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Mission;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class StartCommandRecordingCommand : ACampaignCommand
    {
        public override string GetUsage()
        {
            return "StartCommandRecordingCommand";
        }

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var missionCommands = unityClientCommandContext.Mission.InteractionServices.MissionCommands;

            if (missionCommands.CommandRecorder != null)
            {
                Logger.Default.Error("There is already a command recorder recording!");
                return;
            }

            // The recorder stays in place until WriteExpectedCommmandsCommand runs with 'stop' and
            // clears it.
            missionCommands.CommandRecorder = new CommandRecorder();
        }
    }
}
