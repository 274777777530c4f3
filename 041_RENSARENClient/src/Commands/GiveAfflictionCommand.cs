/*
 * Campaign command that grants an affliction by activating the DevGiveAffliction skill through the
 * mission commands. Parse accepts a numeric affliction id or a name from the Afflictions lookup
 * and stores the id. Execute packs that id into a serializable activity context under the
 * AfflictionId entry and passes it to ActivateSkill.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.Commands.Contexts;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class GiveAfflictionCommand : ACampaignCommand
    {
        private int mAfflictionId;

        public override string GetUsage()
        {
            return "GiveAffliction afflictionName|id";
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            //try parse, if the string is an integer
            if (int.TryParse(arguments[0], out mAfflictionId))
            {
                return true;
            }

            //try parsing the string, if the string is an affliction lookup id
            if (GameLogicIDs.GetLookup(typeof(GameLogicIDs.Afflictions)).TryGetValue(arguments[0], out mAfflictionId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the id from the last successful Parse. No target entity is added to the context
        /// here.
        /// </summary>
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var missionCommands = unityClientCommandContext.Mission.InteractionServices.MissionCommands;
            var skillId = GameLogicIDs.Skills.DevGiveAffliction;

            var activityContext = new SerializableActivityContext();
            activityContext.Add(TriggerActivity.ContextEntries.AfflictionId, mAfflictionId);

            missionCommands.ActivateSkill(skillId, activityContext);
        }
    }
}
