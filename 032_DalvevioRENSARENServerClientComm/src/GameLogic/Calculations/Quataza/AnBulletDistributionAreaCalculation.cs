/*
 * Works out the cone of grid cells a shot can land in and publishes a weighted distribution over
 * them on the activity parameters. ApplyTo runs only for the Run usage. It computes the cone from
 * the source's grid position toward the target position, stores the cell count in mAreaCount, lets
 * the subclass weight the cells, and writes the list to WeightedBulletDistributionArea. Subclasses
 * supply the cone angle, maximum range and weighting. When the bullet-simulation debug flag is on,
 * each weighted cell is also emitted as a coloured marker result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.Unity.Implementations.Debugging;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public abstract class AnBulletDistributionAreaCalculation : ASourceCalculation
    {
        protected int mAreaCount;

        protected abstract int MaxRange { get; }

        #region Public methods

        public override void ApplyTo(ActivityParameters activityContext)
        {
            if (activityContext.Usage != ActivityUsage.Run)
                return;

            var area = this.CalculateArea(activityContext);

            // CalculateArea hands back a list or array, so counting it does not recompute the
            // cone.
            mAreaCount = area.Count();
            var weightedArea = this.WeightBulletDistribution(activityContext, area);

            activityContext.WeightedBulletDistributionArea = weightedArea;

            DebugSimulation(activityContext, weightedArea);
        }
        #endregion

        #region Private methods

        void DebugSimulation(ActivityParameters activityContext, List<IWeightedItem<IntVector2D>> weightedArea)
        {
            if (activityContext.GameworldInstance.MetaSystemsContext.DebugContext.DebugBulletSimulation)
            {
                var maxWeight = weightedArea.Max(p => p.Weight);

                foreach (var position in weightedArea)
                {
                    // Scales each weight against the largest, so the heaviest cell maps to 1; when
                    // the largest is 0 the raw weight is passed on instead of dividing by zero.
                    var relativeWeight = maxWeight == 0 ? position.Weight : position.Weight / maxWeight;

                    activityContext.ResultBuilder.AddSourceResult(new BulletDistributionDebugCalculationResult(activityContext.Source, position.Item, GetColorByRelativeWeight(relativeWeight), MarkerType.Round));
                }

                activityContext.ResultBuilder.AddSourceResult(new BulletDistributionDebugEndCalculationResult(activityContext.Source));
            }
        }

        Color GetColorByRelativeWeight(float relativeWeight)
        {
            var color = Lerp3(Color.Blue, Color.Green, Color.Red, relativeWeight);
            color.A = 0.7f;
            return color;
        }
        Color Lerp3 (Color a, Color b, Color c, float t)
        {
            // Two-stage blend: t from 0 to 0.5 runs from a to b, and 0.5 to 1 runs from b to c.
            // For example, t = 0.25 lands halfway between blue and green, and t = 0.75 halfway
            // between green and red.
            return t < 0.5 ? Color.Lerp(a, b, t / 0.5f) : Color.Lerp(b, c, (t-0.5f) / 0.5f);
        }

        IEnumerable<IntVector2D> CalculateArea(ActivityParameters activityContext)
        {
            IAreaCalculator areaCalculator = activityContext.GameworldInstance.AreaCalculator;
            var source = activityContext.Source;
            EntityHeight entityHeight = EntityHeight.FromEntityRoot(source);
            IntVector2D sourcePosition = activityContext.EntitySystem.GetComponent<IPositionComponent>(source).GridPosition;

            // A target on the source's own cell gives no direction for the cone, so the area is
            // empty.
            if (sourcePosition == activityContext.TargetPosition)
                return new IntVector2D[0];

            IRuntimeGrid runtimeGrid = activityContext.GameworldInstance.RuntimeGrid;
            // Both ends are turned into 3D points using the source's height, so the direction runs
            // from the shooter's sight position toward the target cell.
            var sourcePositionVector = LosWorldPosition.PositionToVector3D(entityHeight, sourcePosition, runtimeGrid);
            var direction = LosWorldPosition.PositionToVector3D(entityHeight, activityContext.TargetPosition, runtimeGrid) - sourcePositionVector;

            var angle = GetAngle(activityContext);
            //Add modifier if present
            if(activityContext.SourceWorkspace.TriggerActivityContext.HasNumber((string) SkillParameters.AdditionalSpreadMultiplier))
            {
                float additionalSpreadMultiplier = activityContext.SourceWorkspace.TriggerActivityContext.GetNumberAsFloat((string)SkillParameters.AdditionalSpreadMultiplier);
                angle = angle * additionalSpreadMultiplier;
            }

            // The cone is cut at MaxRange and filtered by height, then materialized so that
            // counting and weighting reuse one result.
            return areaCalculator.CalculateHeightFilteredConeArea(sourcePositionVector, direction, MaxRange, angle, runtimeGrid).ToList();
        }

        protected abstract float GetAngle(ActivityParameters activityContext);

        protected abstract List<IWeightedItem<IntVector2D>> WeightBulletDistribution(ActivityParameters parameters, IEnumerable<IntVector2D> area);

        #endregion
    }
}
