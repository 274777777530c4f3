/*
 * Uses the same tile lookup as the source-position variant, except that the cell compared is the
 * context's target position rather than the source's. It therefore checks whether the target
 * offers the activity at a chosen cell around it. Targets without interaction components or an
 * IPositionComponent fail.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetProvidesSkillAtTargetPositionCondition : AnEntityCondition
    {
        public TargetProvidesSkillAtTargetPositionCondition() { }

        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.Target == null)
            {
                return false;
            }

            IEnumerable<TileInteractionComponent> interactionComponents = context.Target.GetComponents<TileInteractionComponent>();
            if (interactionComponents.Any() && context.Target.HasComponent<IPositionComponent>())
            {
                // Despite its name, this holds the context's target position; the offsets are
                // added to the target entity's own grid position.
                var sourcePosition = context.TargetPosition;
                var targetPosition = context.Target.GetAgentGridPosition();

                foreach (var interactionTileComponent in interactionComponents)
                {
                    // Example: an entity at (2,2) with a tile at relative (0,-1) matches when the
                    // target position is (2,1). Only the first tile at that offset is checked for
                    // the activity id.
                    InteractionTile interactionTile = interactionTileComponent.Interactions.Find(p => targetPosition + p.RelativePosition == sourcePosition);
                    if (interactionTile != null && interactionTile.SkillIds.Contains(context.ActivityId))
                    {
                        return true;
                    }
                }

            }

            return false;
        }
    }
}
