/*
 * Campaign command that registers an expected command sequence with the mission commands. The
 * sequence holds a single expected command whose skill id must equal the parsed id. Parse accepts
 * a number, a skill name or an activity name.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using RENSAREN.Client.Commands.Contexts;

namespace RENSAREN.Client.Commands
{
    public class SetExpectedCommandCommand : ACampaignCommand
    {
        private int mSkillId;

        public override string GetUsage()
        {
            return "SetExpectedCommand skill";
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            //try parse, if the string is an integer
            if (!int.TryParse(arguments[0], out mSkillId))
            {
                //try parsing the string, if the string is a skill lookup id
                if (GameLogicIDs.GetLookup(typeof(GameLogicIDs.Skills)).TryGetValue(arguments[0], out mSkillId))
                {
                    return true;
                }

                //try parse as an activity
                if (GameLogicIDs.GetLookup(typeof (GameLogicIDs.Activities)).TryGetValue(arguments[0], out mSkillId))
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            // MissionCommands is used through its IExpectedCommandSequenceController interface.
            IExpectedCommandSequenceController commandSequenceController = unityClientCommandContext.Mission.InteractionServices.MissionCommands;

            commandSequenceController.AddExpectedCommandSequence(new ExpectedCommandSequence()
            {
                Commands =
                {
                    new ExpectedCommand()
                    {
                        // Only the skill id is verified; the other ExpectedCommand verifications
                        // keep their defaults.
                        SkillIdVerification = new EqualsVerification<int>(mSkillId)
                    }
                }
            });
        }
    }
}
