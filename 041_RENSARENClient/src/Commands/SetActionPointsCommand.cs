/*
 * Console command that sets the selected entity's action points status value to the number given
 * as its only argument. Parse stores the number. Execute writes it with SetModifiedValue inside a
 * visualization publisher and then invalidates the reachable-range cache. Everything is skipped
 * when there is no active entity, no status value container, or no action points entry.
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
    public class SetActionPointsCommand : ACampaignCommand
    {
        /// <summary>
        /// Same status id as in RefillApCommand.
        /// </summary>
        private const int ActionPointsStatusId = 458754;

        private int mActionPoints;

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

            // Only the presence of the entry matters here, so DoesContain is used instead of
            // reading the value.
            if (statusValueContainer.DoesContain(ActionPointsStatusId))
            {
                IGameworldInstance instance = unityClientCommandContext.Mission.GameworldInstance;
                using (new VisualizationUnitPublisher(instance))
                {
                    // This sets an absolute value: 'SetActionPoints 5' gives 5 whatever the
                    // current amount, and a negative number is passed on unchanged.
                    instance.MetaSystemsContext.StatusValueSystem.SetModifiedValue(entity,
                                                       ActionPointsStatusId,
                                                       mActionPoints);
                }

                // Cleared after the publisher scope so that reachable ranges are recomputed from
                // the new value.
                instance.ReachableRangesCalculator.InvalidateCache();
            }
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // For a non-numeric argument, TryParse leaves mActionPoints at 0 and Parse reports
            // failure.
            return int.TryParse(arguments[0], out mActionPoints);
        }

        public override string GetUsage()
        {
            return "SetActionPoints amount";
        }
    }
}
