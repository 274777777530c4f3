/*
 * Campaign command that adds a status effect by activating the AddStatusEffect trigger activity
 * through the mission commands. Parse accepts a numeric id or a name from the StatusEffects
 * lookup. Execute puts the stored id into a serializable activity context under the StatusEffectId
 * entry and hands it to ActivateSkill.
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
    public class GiveStatusEffectCommand : ACampaignCommand
    {
        private int mStatusEffectId;

        public override string GetUsage()
        {
            return "GiveStatusEffect statuseffectname|id";
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            //try parse, if the string is an integer
            if (int.TryParse(arguments[0], out mStatusEffectId))
            {
                return true;
            }

            //try parsing the string, if the string is a status effect lookup id
            if (GameLogicIDs.GetLookup(typeof(GameLogicIDs.StatusEffects)).TryGetValue(arguments[0], out mStatusEffectId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the id from the last successful Parse. Unlike the affliction command, the activity
        /// id comes from TriggerActivities, not Skills.
        /// </summary>
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var missionCommands = unityClientCommandContext.Mission.InteractionServices.MissionCommands;
            var skillId = GameLogicIDs.TriggerActivities.AddStatusEffect;

            var activityContext = new SerializableActivityContext();
            activityContext.Add(TriggerActivity.ContextEntries.StatusEffectId, mStatusEffectId);

            missionCommands.ActivateSkill(skillId, activityContext);
        }
    }
}
