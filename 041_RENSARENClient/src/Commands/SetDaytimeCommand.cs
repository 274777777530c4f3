/*
 * Campaign command that sets the campaign's time of day. It activates the SetCampaignStatusValue
 * trigger activity with TimeOfDay as the status value to change and the parsed integer as the new
 * value.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.Commands.Contexts;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class SetDaytimeCommand : ACampaignCommand
    {
        private int mDayTime;

        public override string GetUsage()
        {
            return "SetDaytime time";
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // Any int parses, including negative or very large numbers; no range is checked here.
            return int.TryParse(arguments[0], out mDayTime);
        }

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var missionCommands = unityClientCommandContext.Mission.InteractionServices.MissionCommands;
            var skillId = GameLogicIDs.TriggerActivities.SetCampaignStatusValue;

            // The context needs both entries: which campaign status value to change and the value
            // to give it.
            var activityContext = new SerializableActivityContext();
            activityContext.Add(TriggerActivity.ContextEntries.CampaignStatusValue, GameLogicIDs.CampaignStatusValues.TimeOfDay);
            activityContext.Add(TriggerActivity.ContextEntries.Value, mDayTime);

            missionCommands.ActivateSkill(skillId, activityContext);
        }
    }
}
