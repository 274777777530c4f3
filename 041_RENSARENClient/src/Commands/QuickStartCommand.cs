/*
 * Debug command that leaves the current mission and starts a quick-start mission on a chosen map.
 * It falls back to a default map when no name is given.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class QuickStartCommand : ACampaignCommand
    {
        private const string DEFAULT_MAP = "CoverBetweenTiles";

        private string mMapName;

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            // The current mission is left first, by running LeaveMissionCommand with the same
            // context, before the new mission is requested.
            new LeaveMissionCommand().Execute(unityClientCommandContext);
            
            unityClientCommandContext.DebugMissionStarter.StartQuickStartMission(
                string.IsNullOrEmpty(mMapName) ? DEFAULT_MAP : mMapName
                );
        }

        public override string GetUsage()
        {
            return "usage: QuickStart" + '\n' +
                   "usage: QuickStart mapName"
                ;
        }

        public override bool Parse(string[] arguments)
        {
            // Zero or one argument is accepted. With none, any map name from an earlier parse
            // stays in place, and a null or empty name falls back to DEFAULT_MAP.
            if (arguments.Length > 1) return false;
            if (arguments.Length != 0) mMapName = arguments[0];
            return true;
        }
    }
}
