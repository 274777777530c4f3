/*
 * Passes when the target offers the current activity as a skill from the source's cell, or from
 * the source's modified position if one is set. Each TileInteractionComponent lists interaction
 * tiles at offsets from the target's grid position.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityConditions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan
{
    public class TargetProvidesSkillAtSourcePositionCondition : AnEntityCondition
    {
        [UsedImplicitly]
        public TargetProvidesSkillAtSourcePositionCondition() { }


        public override bool IsFulfilledBy(EntityCalculationParameters context)
        {
            if (context.Target == null)
            {
                return false;
            }

            IEnumerable<TileInteractionComponent> interactionComponents = context.Target.GetComponents<TileInteractionComponent>();
            // Targets with no interaction components or no IPositionComponent fail straight away.
            if (interactionComponents.Any() && context.Target.HasComponent<IPositionComponent>())
            {
                var sourcePosition = context.SourceWorkspace.ModifiedSourcePosition ?? context.Source.GetAgentGridPosition();
                var targetPosition = context.Target.GetAgentGridPosition();

                foreach (TileInteractionComponent interactionTileComponent in interactionComponents)
                {
                    // Example: a target at (5,5) with a tile at relative (1,0) matches a source at
                    // (6,5). Find returns only the first tile at that offset, so skills on a later
                    // tile at the same offset are not seen.
                    InteractionTile interactionTile = interactionTileComponent.Interactions.Find(p => targetPosition + p.RelativePosition == sourcePosition);
                    // The activity id must be among the matched tile's skill ids; otherwise the
                    // next component is tried.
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
