/*
 * Scores each cell of the area around a shot's target for where a missed bullet may land. The
 * scores form a weighted list that bullet distribution later draws from at random. A cell's weight
 * comes from its position inside a cone around the shooter-to-target line, whose width comes from
 * the weapon's distribution angle. Cells holding visible, targetable entities get a bonus. If
 * fewer than ten cells score, six fixed fallback cells further along the line are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class BulletDistributionAreaCalculation : AnBulletDistributionAreaCalculation
    {
        private const float DEFAULT_DISTANCE = 15f;
        private const int DEFAULT_DEVIATION = 3;
        private const float DEFAULT_WEIGHT = 0.1f;
        private const float DISTANCE_WEIGHT_MULTIPLIER = 1;
        private const float LOW_DISTANCE_POW_WEIGHT = 4;


        //===========================================================
        //  Constructor
        //===========================================================
        #region Constructor

        [UsedImplicitly]
        public BulletDistributionAreaCalculation()
        {
        }

        #endregion


        //===========================================================
        //  Properties
        //===========================================================
        protected virtual float EntityWeight
        {
            // Weight added to a cell holding a visible, targetable entity, scaled by how close the
            // cell lies to the shot line.
            get { return 3; }
        }

        /// <summary>
        /// Base of the nearness factor applied to cells with entities.
        /// </summary>
        protected virtual float EntityNearBonus
        {
            get { return 5; }
        }

        protected override int MaxRange
        {
            get { return 50; }
        }


        //===========================================================
        //  Functions
        //===========================================================

        protected override float GetAngle(ActivityParameters parameters)
        {
            return parameters.ExecutingEntity.GetStatusValueOrDefault(GameLogicIDs.ItemStatusValues.WeaponDistributionAngle, 0.00f);
        }

        protected override List<IWeightedItem<IntVector2D>> WeightBulletDistribution(ActivityParameters parameters, IEnumerable<IntVector2D> area)
        {
            var listToFill = new List<IWeightedItem<IntVector2D>>();
            var runtimeGrid = parameters.GameworldInstance.RuntimeGrid;
            var targetPosition = parameters.TargetPosition;
            // Halved because the cone is measured from its centre line. A weapon angle of 20
            // degrees gives 10 degrees on each side.
            var angle = GetAngle(parameters) / 2;
            foreach (var position in area)
            {
                float positionWeight = 0;
                //target
                if (position == targetPosition)
                {
                    positionWeight = 0; //target is removed if its on the way
                }
                else
                {
                    // The shot axis runs from the shooter's grid position through the target.
                    // Deviation is the angle between that axis and the direction from the target
                    // to the cell. Its sine gives the cell's sideways offset from the axis, and
                    // its cosine gives the offset along the axis, which is negative for cells
                    // between the shooter and the target.
                    var targetDirection = targetPosition - parameters.Source.GetAgentGridPosition();
                    var targetNormalizedDirection = targetDirection.Normalize();
                    var currentDirection = position - targetPosition;
                    var currentNormalizedDirection = currentDirection.Normalize();
                    var targetAbsDistance = (float) Math.Sqrt(targetDirection.SquaredAbs());
                    var currentAbsDistance = (float) Math.Sqrt(currentDirection.SquaredAbs());
                    var deviation = Vector2D.CalculateShortestAngle(currentNormalizedDirection, targetNormalizedDirection);
                    var currentDistToDirection = Math.Sin(deviation) * currentAbsDistance;
                    var currentDistanceToStart = Math.Cos(deviation) * currentAbsDistance;
                    currentDistToDirection = Math.Abs(currentDistToDirection);
                    // Distance from the shooter to the point on the axis beside the cell. With the
                    // target 10 away and the cell 3 short of it, this is 7.
                    var distanceToCurrent = targetAbsDistance + currentDistanceToStart;
                    // The half-angle is converted from degrees to radians. Its tangent times the
                    // distance along the axis gives the cone's half-width there. An angle of 0
                    // makes this 0 for every cell.
                    var lengthAtDistance = Math.Tan(angle*Math.PI/180)*distanceToCurrent;
                    if (lengthAtDistance == 0)
                    {
                        // A cone with no width here gives no weight to compare against; the cell is dropped.
                        continue;
                    }

                    float distanceWeight = 0;
                    // Cells short of the target fall off steeply: with the target at 10 and the
                    // cell at 5 along the axis, the weight is 0.5^4 = 0.0625. Cells beyond the
                    // target fall off toward MaxRange: at 30 it is sqrt(1 - 20/40) ≈ 0.71. Past
                    // MaxRange the square root gets a negative argument, which gives NaN.
                    if (distanceToCurrent <= targetAbsDistance)
                    {
                        distanceWeight = (float)Math.Pow(distanceToCurrent / targetAbsDistance, LOW_DISTANCE_POW_WEIGHT);
                    }
                    else
                    {
                        distanceWeight = (float) Math.Sqrt(1-((distanceToCurrent - targetAbsDistance)/(this.MaxRange - targetAbsDistance)));
                    }

                    positionWeight += distanceWeight*DISTANCE_WEIGHT_MULTIPLIER;
                    // The sideways penalty grows with the offset relative to the cone's
                    // half-width. A cell 1 off the axis where the half-width is 2 loses sqrt(0.5)
                    // ≈ 0.71. The variable keeps this value for the entity bonus below.
                    distanceWeight = (float) Math.Sqrt(currentDistToDirection/lengthAtDistance);
                    positionWeight -= distanceWeight*DISTANCE_WEIGHT_MULTIPLIER;

                    // Scores below 0.1 count as zero rather than as small chances.
                    if (positionWeight < DEFAULT_WEIGHT)
                    {
                        positionWeight = 0;
                    }
                    // A cell whose targetable entities are all out of the source's line of sight
                    // is skipped outright and never enters the list. Empty cells keep their score.
                    var entitiesInFinalPosition = runtimeGrid[position].GetEntitiesWithTargetableOccupation();
                    if (entitiesInFinalPosition.Any())
                    {
                        if(entitiesInFinalPosition.FirstOrDefault(targetEntity =>
                        {
                            var losEntity = LosEntity.FromEntity(parameters.Source);
                            var targetLosEntity = LosEntity.FromEntity(targetEntity);
                            var evaluateWithFlags = parameters.GameworldInstance.LineOfSightEvaluator.Evaluate(losEntity, targetLosEntity);
                            return evaluateWithFlags;
                        }) == null)
                        {
                            continue;
                        }
                        // Entities near the axis add up to EntityWeight. The result is then
                        // multiplied by EntityNearBonus raised to 1 over the distance from the
                        // shooter. That exponent shrinks as the cell gets farther away, and Max
                        // keeps the factor at least 1.
                        positionWeight += (1 - distanceWeight) * EntityWeight;
                        positionWeight *= (float)Math.Max(1, Math.Pow(EntityNearBonus, 1 / position.DistanceTo(parameters.Source.GetAgentGridPosition())));
                    }
                }
                // NaN scores, such as those from cells past MaxRange, are left out. Zero scores
                // are still added.
                if (!float.IsNaN(positionWeight))
                {
                    listToFill.Add(new WeightedItem<IntVector2D>(position, positionWeight));
                }
            }
            // The fallback places cells 15 units from the shooter along the direction to the
            // target. For offsets 1 to 3, it adds the points shifted by Left() and Right() of (0,
            // offset), rounded to cells, each at weight 0.1. That makes six extra entries.
            if (listToFill.Count < 10)
            {
                var attackerCenter = parameters.Source.GetAgentGridPosition();
                var directionOffsetToTarget = targetPosition - attackerCenter;
                var defaultStartingPos = directionOffsetToTarget.Normalize() * DEFAULT_DISTANCE;
                for (var max = 1; max <= DEFAULT_DEVIATION; max++)
                {
                    var leftShift = new Vector2D(0, max);
                    var tempVector = attackerCenter.ToVector2D() + defaultStartingPos + leftShift.Left();
                    var tempVectorRight = attackerCenter.ToVector2D() + defaultStartingPos + leftShift.Right();
                    listToFill.Add(new WeightedItem<IntVector2D>(tempVector.RoundToIntVector2D(), DEFAULT_WEIGHT));
                    listToFill.Add(new WeightedItem<IntVector2D>(tempVectorRight.RoundToIntVector2D(), DEFAULT_WEIGHT));
                }
            }
            return listToFill;
        }
    }
}
