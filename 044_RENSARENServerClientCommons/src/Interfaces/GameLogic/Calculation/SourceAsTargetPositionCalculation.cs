/*
 * Sets an activity's target position to the grid position of its source entity.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation
{
    public class SourceAsTargetPositionCalculation : ACalculation
    {
        public SourceAsTargetPositionCalculation() : base(917504ul)
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var entitySystem = activityContext.GameworldInstance.EntitySystem;
            // The source Id, a ulong, is cast to int to index the entity system before its
            // position component is looked up.
            var sourcePositionComponent = entitySystem.GetComponent<IPositionComponent>(entitySystem[(int)activityContext.Source.Id]);
            activityContext.TargetPosition = sourcePositionComponent.GridPosition;
        }
    }
}
