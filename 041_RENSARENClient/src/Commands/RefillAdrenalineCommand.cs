/*
 * Campaign command that fills the selected entity's Rage status value by applying a delta equal to
 * its maximum, inside a visualization unit publisher. It returns silently when nothing is
 * selected, the entity has no StatusValueContainer, or the container has no Rage entry.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly, IgnoreForCoverage]
    public class RefillAdrenalineCommand : ACampaignCommand
    {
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

            var value = container[GameLogicIDs.AgentStatusValues.Rage];
            if (value != null)
            {
                var gameworldInstance = unityClientCommandContext.Mission.GameworldInstance;

                using (new VisualizationUnitPublisher(gameworldInstance))
                {
                    // The maximum is added as a delta, not set. For example, with current 3 of max
                    // 10 the delta is 10, and the final value is whatever
                    // StatusValueSystem.ApplyDelta produces.
                    gameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(entity,
                        GameLogicIDs.AgentStatusValues.Rage, value.MaxValue);
                }

                // The reachable-range cache is invalidated after the publisher scope has closed
                // and the new value is applied.
                gameworldInstance.ReachableRangesCalculator.InvalidateCache();
            }
        }

        public override string GetUsage()
        {
            return "RefillAdrenaline";
        }
    }
}
