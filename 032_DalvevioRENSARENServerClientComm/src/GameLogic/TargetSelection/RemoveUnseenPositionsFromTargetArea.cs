using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection
{
    /// <summary>
    /// Removes all positions of the targeted area that are not in the line of sight of the entity.
    /// </summary>
    public class RemoveUnseenPositionsFromTargetArea : ASourceCalculation
    {
        public float TargetHeight { get; set; }

        public override void ApplyTo(ActivityParameters activityParameters)
        {
            LosEntity losEntity = LosEntity.FromEntity(activityParameters.Source);
            EntityHeight targetEntityHeight = new EntityHeight(this.TargetHeight);
            ILineOfSightEvaluator lineOfSightEvaluator = activityParameters.GameworldInstance.LineOfSightEvaluator;
            // Replaces the target area with the cells seen from the source at TargetHeight; it
            // runs on whatever area earlier steps set.
            activityParameters.TargetArea = AreaCalculator.ApplyLineOfSight(activityParameters.TargetArea, lineOfSightEvaluator, losEntity, targetEntityHeight);
        }
    }
}
