/*
 * Base for conditions that pass when every detectable target is seen by at least one perceiver
 * chosen by a subclass. Perceivers without a DetectionComponent are dropped, and targets without
 * one always count as visible.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions
{
    public abstract class AnInDetectionCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters context)
        {
            // The perceivers' detection components are materialized once with ToList, so every
            // target is checked against the same list.
            var detectionComponents = SelectPerceivers(context)
                .Select(entity =>
                {
                    context.EntitySystem.TryGetComponent(entity, out DetectionComponent detection);
                    return detection;
                })
                .Where(c => c != null)
                .ToList();

            // Starts true, so an empty target list, or one with no detectable targets, passes; if
            // no perceivers are left, any detectable target makes the result false.
            bool detectionFlag = true;

            foreach (var entry in context.TargetWorkspaces)
            {
                var target = entry.Key;

                if (target.HasComponent<DetectionComponent>()) // if entity has no detection component then entity is visible
                {
                    detectionFlag = detectionFlag && detectionComponents.Any(detection => detection.VisibleAgentsNear.ContainsAotCompatible(target));
                }
            }

            return detectionFlag;
        }

        protected abstract IEnumerable<Entity> SelectPerceivers(ActivityParameters context);
    }
}
