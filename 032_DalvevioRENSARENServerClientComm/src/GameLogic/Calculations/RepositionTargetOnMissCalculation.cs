/*
 * On a missed run activity, moves the activity's target position to a random nearby visible cell.
 * ApplyTo returns early unless the usage is Run and the source workspace reports a Miss. It then
 * derives a scatter radius from the source-to-target distance and builds ten candidate points
 * around the target. Candidates that round to on-grid cells in line of sight of the source are
 * kept, and one is picked with the activity's random number generator. The pick replaces
 * TargetPosition and sets PositionalMiss. When no candidate survives, the target stays as it was
 * and a warning is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class RepositionTargetOnMissCalculation : ASourceCalculation
    {
        /// <summary>
        /// Share of the source-to-target distance used as scatter radius; distance 12 gives 2.4,
        /// which truncates to 2.
        /// </summary>
        private const float MISS_FRACTION_OF_DISTANCE = 0.2f;
        
        /// <summary>
        /// The eight neighbour steps, axis-aligned and diagonal. Each is scaled by the offset, so
        /// diagonal candidates land farther out by a factor of about 1.41.
        /// </summary>
        private static readonly Vector2D[] sDirectionOffsets = new []
                                                               {
                                                                   new Vector2D(1, 0),
                                                                   new Vector2D(1, 1),
                                                                   new Vector2D(0, 1),
                                                                   new Vector2D(-1, 1),
                                                                   new Vector2D(-1, 0),
                                                                   new Vector2D(-1, -1),
                                                                   new Vector2D(0, -1),
                                                                   new Vector2D(1, -1)
                                                               };

        /// <summary>
        /// Lower bound for the scatter radius, set to 1 in the constructor.
        /// </summary>
        public int MinimalOffset { get; set; }
        public RepositionTargetOnMissCalculation()
        {
            MinimalOffset = 1;
        }

        public override void ApplyTo(ActivityParameters parameters)
        {
            if (parameters.Usage != ActivityUsage.Run)
                return;

            var sourceWorkspace = parameters.SourceWorkspace;
            if(sourceWorkspace.TargetPositionHitQuality != HitQuality.Miss)
                return;

            var source = parameters.Source.GetAgentGridPosition();

            var targetPosition = parameters.TargetPosition.ToVector2D();

            var distance = source.CalculateCustomDistance(parameters.TargetPosition);

            var offset = CalculateOffset(distance);
            var scatterList = CreateScatterList(parameters, targetPosition, source, offset);
                
            var valid = CreateListFilteredByLineOfSight(parameters, scatterList, parameters.Source);

            if(valid.Any())
            {
                var result = parameters.RandomNumberGenerator.SelectRandomItem(valid);
                // A successful reposition is logged at Warning level, not only the failure case.
                Logger.Default.Warning(string.Format("RepositionTargetOnMissCalculation.ApplyTo(): {0} was altered to {1}", parameters.TargetPosition, result));
                parameters.TargetPosition = result;
                sourceWorkspace.PositionalMiss = true;
            }
            else
            {
                Logger.Default.Warning("RepositionTargetOnMissCalculation.ApplyTo(): unable to find suitable Miss-Position!");
            }
        }

        /// <summary>
        /// Takes the larger of 20% of the distance and MinimalOffset, then truncates. Distance 3
        /// gives 0.6, so MinimalOffset 1 wins, while distance 12 gives 2.4, which becomes 2.
        /// </summary>
        private int CalculateOffset(float distance)
        {
            var offset = (int)Math.Max(MISS_FRACTION_OF_DISTANCE*distance, MinimalOffset);
            return offset;
        }

        /// <summary>
        /// Rounds candidates to cells and drops those off the grid or not visible from the source
        /// to a ground-height point, with int.MaxValue as range. Duplicate cells after rounding are
        /// kept, which raises their odds in the random pick.
        /// </summary>
        private static List<IntVector2D> CreateListFilteredByLineOfSight(ActivityParameters parameters, IEnumerable<Vector2D> candidates, Entity source)
        {
            return candidates
                .Select(candidate => candidate.RoundToIntVector2D())
                // filter position off grid
                .Where(position => parameters.GameworldInstance.RuntimeGrid.IsPositionOnGrid(position) &&
                // filter based on line of sight
                parameters.GameworldInstance.LineOfSightEvaluator.Evaluate(LosEntity.FromEntity(source), new LosEntity(position, EntityHeight.Zero), int.MaxValue))
                .ToList();
        }

        /// <summary>
        /// Returns eight ring points around the target, plus one point beyond the target and one
        /// short of it along the source-target line. For source (0,0), target (10,0) and offset 2,
        /// the line points are (12,0) and (8,0); (12,0) repeats a ring point.
        /// </summary>
        private static IEnumerable<Vector2D> CreateScatterList(ActivityParameters parameters, Vector2D targetPosition, IntVector2D sourcePosition, int offset)
        {
            var toTarget = targetPosition - sourcePosition.ToVector2D();
            var toTargetDirection = toTarget.Normalize();

            var result = sDirectionOffsets.Select(v => parameters.TargetPosition.ToVector2D() + v*offset).ToList();
            
            result.Add(targetPosition + toTargetDirection*offset);
            result.Add(targetPosition + toTargetDirection*-1*offset);
            return result;
        }
    }
}
