/*
 * Source condition that passes when some entity with a MultiLootIdentifierComponent is recorded at
 * the activity's original target position, found by querying the entity system.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using System.Diagnostics.CodeAnalysis;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class TargetPositionIsLootedCondition : ASourceCondition
    {
        public override bool IsFulfilledBy(ActivityParameters parameters)
        {
            EntitySystem entitySystem = parameters.GameworldInstance.MetaSystemsContext.EntitySystem;
            // OriginalTargetPosition is used here, not TargetPosition.
            IntVector2D position = parameters.OriginalTargetPosition;

            // Only the presence of a matching entity matters; the entity itself is discarded.
            if (FindMultilootContainerAtPosition(entitySystem, position) != null)
                return true;

            return false;
        }

        private Entity FindMultilootContainerAtPosition(EntitySystem entitySystem, IntVector2D position)
        {
            // Returns the first queried entity whose loot identifier position equals position, or
            // null when none matches.
            return entitySystem
                .Query(p => p.HasComponent<MultiLootIdentifierComponent>() && p.GetComponent<MultiLootIdentifierComponent>().Position == position)
                .FirstOrDefault();
        }
    }
}
