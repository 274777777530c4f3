/*
 * Trims the activity's targets so that their number fits the executing entity's ammo, keeping the
 * targets at the front of the list.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculation
{
    public class ReduceNumberTargetsToAmmoCountCalculation : ASourceCalculation
    {
        public int BulletsPerTarget { get; set; } = 1;

        [UsedImplicitly]
        public ReduceNumberTargetsToAmmoCountCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            Entity source = activityParameters.ExecutingEntity;
            // Without an executing entity, the targets stay as they are.
            if (source == null)
            {
                return;
            }

            // The ammo status value is truncated to int, and a missing value counts as 0, which
            // drops every target when there is at least one.
            int ammo = (int)source.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.Ammo, 0);
            int requiredAmmoForTargets = BulletsPerTarget * activityParameters.TargetWorkspaces.AvailableTargets;
            // Example: 5 ammo, 2 bullets per target and 4 targets need 8, so 5 / 2 = 2 targets are
            // kept.
            if (ammo < requiredAmmoForTargets)
            {
                int maxTargetCount = ammo / BulletsPerTarget;

                RescaleTargets(activityParameters, maxTargetCount);
            }
        }

        private void RescaleTargets(ActivityParameters activityParameters, int maxTargetCount)
        {
            var targets = activityParameters.TargetWorkspaces.GetTargets().ToList();
            // Targets are copied out before Clear so that the first maxTargetCount of them can be
            // re-added in their original order.
            activityParameters.TargetWorkspaces.Clear();

            foreach (var target in targets.GetRange(0, maxTargetCount))
            {
                activityParameters.TargetWorkspaces.AddTarget(target);
            }
        }
    }
}
