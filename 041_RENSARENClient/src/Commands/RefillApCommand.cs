/*
 * Console command that adds the selected entity's maximum action points as a delta to its action
 * points status value, then invalidates the reachable-range cache. It does nothing when there is
 * no active entity, no status value container, or no entry for the action points status id.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class RefillApCommand : ACampaignCommand
    {
        /// <summary>
        /// Status id used for action points; SetActionPointsCommand uses the same value.
        /// </summary>
        private const int ActionPointsStatusId = 458754;

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var entity = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.Entity;
            if (entity == null)
            {
                return;
            }

            StatusValueContainer statusValueContainer = entity.GetComponent<StatusValueContainer>();
            if (statusValueContainer == null)
            {
                return;
            }

            // This is null when the entity has no action points entry, and the block below is then
            // skipped.
            StatusValue apStatus = statusValueContainer[ActionPointsStatusId];

            if (apStatus != null)
            {
                IGameworldInstance instance = unityClientCommandContext.Mission.GameworldInstance;
                using (new VisualizationUnitPublisher(instance))
                {
                    // The delta is the full maximum, not the missing amount; for example, with 3
                    // of 10 points a delta of 10 is applied.
                    instance.MetaSystemsContext.StatusValueSystem.ApplyDelta(entity, ActionPointsStatusId,
                                                         apStatus.MaxValue);
                }

                // The cache is cleared after the publisher scope so that cached reachable ranges
                // are recomputed from the new value.
                instance.ReachableRangesCalculator.InvalidateCache();
            }
        }

        public override string GetUsage()
        {
            return "RefillAp";
        }
    }
}
