/*
 * Tests every occupying entity on one grid cell against a nested entity condition. The cell comes
 * from either the original or the current target position of the activity. Each entity is wrapped
 * with the activity parameters into entity calculation parameters before the nested check runs.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class AllEntitiesOnTargetPositionCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        public bool UseOriginalTargetPosition { get; set; }
        public ICondition<EntityCalculationParameters> Condition { get; set; }

        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public AllEntitiesOnTargetPositionCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityContext)
        {
            IntVector2D position = UseOriginalTargetPosition ? activityContext.OriginalTargetPosition : activityContext.TargetPosition;
            // Off-grid positions fail here, before the grid indexer is used.
            if (activityContext.GameworldInstance.RuntimeGrid.IsPositionOnGrid(position) == false)
            {
                return false;
            }

            List<Entity> entities = activityContext.GameworldInstance.RuntimeGrid[position].GetEntitiesWithOccupation();
            foreach (Entity entity in entities)
            {
                // The first entity the nested condition rejects ends the loop with false, so later
                // entities are not evaluated.
                if (Condition.IsFulfilledBy(new EntityCalculationParameters(entity, activityContext)) == false)
                {
                    return false;
                }
            }

            // An empty cell yields false rather than the vacuous true of an all-check, so at least
            // one occupying entity is required.
            return entities.Count > 0;
        }
    }
}
