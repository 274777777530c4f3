/*
 * Campaign command that sets the selected entity's Health status value to the parsed amount
 * through StatusValueSystem.SetModifiedValue, inside a visualization unit publisher. It returns
 * silently when no entity is selected, the entity has no StatusValueContainer, or the container
 * does not hold Health.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly, IgnoreForCoverage]
    public class SetHealthPointsCommand : ACampaignCommand
    {
        private int mHealthPoints;

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var entity = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.Entity;
            if (entity == null)
            {
                return;
            }

            var container = entity.GetComponent<StatusValueContainer>();
            if (container == null)
            {
                return;
            }

            if (container.DoesContain(GameLogicIDs.AgentStatusValues.Health))
            {
                var gameworldInstance = unityClientCommandContext.Mission.GameworldInstance;

                using (new VisualizationUnitPublisher(gameworldInstance))
                {
                    // Sets the value outright rather than applying a delta. For example, amount 5
                    // is passed as 5 whatever the current Health is.
                    gameworldInstance.MetaSystemsContext.StatusValueSystem.SetModifiedValue(entity, GameLogicIDs.AgentStatusValues.Health, mHealthPoints);
                }
            }
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // Any int parses, including zero and negatives; no range check is done here.
            return int.TryParse(arguments[0], out mHealthPoints);
        }

        public override string GetUsage()
        {
            return "SetHealthPoints amount";
        }
    }
}
