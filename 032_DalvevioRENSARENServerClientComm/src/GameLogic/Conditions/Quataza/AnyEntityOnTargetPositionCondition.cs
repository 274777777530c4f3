/*
 * Passes when at least one occupying entity on the chosen grid cell satisfies the nested entity
 * condition. The cell is taken from OriginalTargetPosition when UseOriginalTargetPosition is set,
 * otherwise from TargetPosition. Each entity is checked with entity calculation parameters built
 * from it and the activity parameters.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using System.Diagnostics.CodeAnalysis;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Quataza
{
    public class AnyEntityOnTargetPositionCondition : ASourceCondition
    {
        //----------------------------------------------------------------------------
        public bool UseOriginalTargetPosition { get; set; }
        public ICondition<EntityCalculationParameters> Condition { get; set; }

        //----------------------------------------------------------------------------
        [UsedImplicitly]
        public AnyEntityOnTargetPositionCondition() { }

        //----------------------------------------------------------------------------
        public override bool IsFulfilledBy(ActivityParameters activityContext)
        {
            IntVector2D position = UseOriginalTargetPosition ? activityContext.OriginalTargetPosition : activityContext.TargetPosition;
            // Positions outside the grid fail at once, before the grid is indexed.
            if (activityContext.GameworldInstance.RuntimeGrid.IsPositionOnGrid(position) == false)
            {
                return false;
            }

            foreach (var entity in activityContext.GameworldInstance.RuntimeGrid[position].GetEntitiesWithOccupation())
            {
                // Returns on the first match, so later entities are not evaluated.
                if (Condition.IsFulfilledBy(new EntityCalculationParameters(entity, activityContext)))
                {
                    return true;
                }
            }

            // Reached on an empty cell or when no entity matches.
            return false;
        }
    }
}
