/*
 * Computes a throw arc from an entity's grid cell to a target cell and checks it against the
 * line-of-sight height data of every cell and link on a Bresenham path between them.
 * FindValidTrajectory tries each throw style in the configuration table in order. For each style,
 * CheckTrajectory finds the lowest angle that can reach the target, FindValidTrajectoryParameters
 * raises that angle one step at a time, and EvaluateTrajectory samples the arc link by link. A
 * successful long throw can gain a shorter bounce arc, and the result is then relabelled with the
 * first style whose angle and speed windows contain it. GetTrajectoryResultWithParameter runs the
 * same evaluation and bounce steps for one caller-given angle; the only shared state is the two
 * read-only configuration tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;

using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory
{
    /// <summary>
    /// Stateless helper; every method works only on its arguments and the read-only configuration
    /// below, and reports through TrajectoryResult objects that the validation helpers mutate in
    /// place.
    /// </summary>
    public static class Trajectory
    {
        /// <summary>
        /// Order matters: FindValidTrajectory tries Low, then Medium, then High, and the final
        /// style label is the first entry here whose angle and speed windows match.
        /// </summary>
        private static readonly TrajectoryConfigEntry[] TrajectoryConfiguration = new[]
        {
            new TrajectoryConfigEntry
            {
                // StartHeight is added above the ground under the thrower, AngleLimits bounds the
                // throw angle from X to Y, ForceLimits are fractions of the speed that reaches the
                // maximum throw range, and AngleOfImpact bounds the landing angle.
                ThrowStyleID = GameLogicIDs.ThrowStyles.Low,
                StartHeight = 1f,
                AngleLimits = new Vector2D(-89f, 20f),
                ForceLimits = new Vector2D(0f, 0.6f),
                AngleOfImpact = new Vector2D(-90f, 90f)
            },
            new TrajectoryConfigEntry
            {
                ThrowStyleID = GameLogicIDs.ThrowStyles.Medium,
                StartHeight = 1.6f,
                AngleLimits = new Vector2D(-20f, 20f),
                ForceLimits = new Vector2D(0.05f, 0.75f),
                AngleOfImpact = new Vector2D(-90f, 90f)
            },
            new TrajectoryConfigEntry
            {
                ThrowStyleID = GameLogicIDs.ThrowStyles.High,
                StartHeight = 1.6f,
                AngleLimits = new Vector2D(-89f, 89f),
                ForceLimits = new Vector2D(0f, 1f),
                AngleOfImpact = new Vector2D(45f, 90f)
            }
        };

        /// <summary>
        /// Used as the search window for bounce arcs; it matches the High entry except that any
        /// impact angle from -90 to 90 is accepted.
        /// </summary>
        private static readonly TrajectoryConfigEntry BaseTrajectoryConfig = new TrajectoryConfigEntry
        {
            ThrowStyleID = GameLogicIDs.ThrowStyles.High,
            StartHeight = 1.6f,
            AngleLimits = new Vector2D(-89f, 89f),
            ForceLimits = new Vector2D(0f, 1f),
            AngleOfImpact = new Vector2D(-90f, 90f)
        };

        private const float DELTA_ANGLE = 1f;

        /// <summary>
        /// Returns the first style whose search succeeds from the entity's own cell; on failure the
        /// result has NaN angle and speed and WasSuccessfull false.
        /// </summary>
        public static TrajectoryResult FindValidTrajectory(
            IGameworldInstance gameworldInstance,
            IRuntimeGridCell cell,
            int maxThrowRange,
            Entity entity,
            IntVector2D? modifiedSourcePosition = null)
        {
            // One line resolver is built here and passed to every CheckTrajectory call, so each
            // style test resolves its path on the same grid.
            var losDirection = new Bresenham(gameworldInstance.RuntimeGrid);

            var endPosition = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(cell.Position);
            // The grid's 2D world coordinates map to X and Z, and the target cell's height becomes
            // the arc's end Y.
            var endPoint = new Vector3D(endPosition.X, cell.Height, endPosition.Y);

            // A caller-supplied cell replaces the entity's own position as the throw origin, for
            // example to test a throw from a cell it would move to.
            var sourcePosition = modifiedSourcePosition ?? entity.GetAgentGridPosition();

            var sideStepEvaluator = new SideStepEvaluator(gameworldInstance.RuntimeGrid);
            var sideSteps = sideStepEvaluator.GetSideSteps(sourcePosition, cell.Position, entity.GetComponent<SideSteppingComponent>()).ToList();

            sideSteps.Clear();

            foreach (var trajectoryConfigEntry in TrajectoryConfiguration)
            {
                TrajectoryResult trajectoryResult;
                if (CheckTrajectory(gameworldInstance, cell, maxThrowRange, entity, sourcePosition, endPoint, losDirection, trajectoryConfigEntry, out trajectoryResult))
                {
                    // A direct throw needs no step aside, so the side step is zero.
                    trajectoryResult.SideStepDirection = IntVector2D.Zero;
                    return trajectoryResult;
                }
            }

            foreach (var trajectoryConfigEntry in TrajectoryConfiguration)
            {
                foreach (var sideStep in sideSteps)
                {
                    var sourcePos = sideStep.Position;
                    TrajectoryResult trajectoryResult;
                    if (CheckTrajectory(gameworldInstance, cell, maxThrowRange, entity, sourcePos, endPoint, losDirection, trajectoryConfigEntry, out trajectoryResult))
                    {
                        trajectoryResult.SideStepDirection = sideStep.Position - sideStep.OriginalPosition;
                        return trajectoryResult;
                    }
                }
            }

            // Reached only when no style produced a valid arc.
            return new TrajectoryResult { Angle = float.NaN, Speed = float.NaN, WasSuccessfull = false, StartPosition = Vector3D.Zero };
        }

        /// <summary>
        /// Tests one style from ownPosition; returns true with the found arc in the out value, or
        /// false with a default failed result carrying this style's ID.
        /// </summary>
        private static bool CheckTrajectory(
            IGameworldInstance gameworldInstance,
            IRuntimeGridCell cell,
            int maxThrowRange,
            Entity entity,
            IntVector2D ownPosition,
            Vector3D endPoint,
            Bresenham losDirection,
            TrajectoryConfigEntry trajectoryConfigEntry,
            out TrajectoryResult findValidTrajectory)
        {
            findValidTrajectory = new TrajectoryResult { Angle = float.NaN, Speed = float.NaN, WasSuccessfull = false, ThrowStyleID = trajectoryConfigEntry.ThrowStyleID, StartPosition = Vector3D.Zero };

            var selfSource = LosWorldPosition.PositionToVector3D(ownPosition, gameworldInstance.RuntimeGrid, entity); // for rotation, we need to ignore Y
            // The horizontal position comes from ownPosition, but the ground height is read from
            // the entity's actual agent cell, so with a modified source position the two can
            // differ.
            var ownRotationPosition = new Vector3D(selfSource.X, gameworldInstance.RuntimeGrid[entity.GetAgentGridPosition()].Height, selfSource.Z);

            // Only horizontal distance counts here; height difference is passed separately to the
            // angle and speed formulas.
            var distance = (new Vector3D(endPoint.X, 0, endPoint.Z) - new Vector3D(ownRotationPosition.X, 0, ownRotationPosition.Z)).Abs();
            // The link list runs from ownPosition to the target cell; the bounce code calls Last()
            // on it, which needs at least one link.
            var trajectoryPath = losDirection.Resolve(ownPosition, cell.Position);

            // The arc starts StartHeight above the ground, for example 1.6 above it for Medium and
            // High throws and 1 above it for Low throws.
            var startPoint = ownRotationPosition + new Vector3D(0, trajectoryConfigEntry.StartHeight, 0);

            // Speed cap derived from maxThrowRange; every style's ForceLimits are fractions of
            // this value.
            var maxSpeed = TrajectoryUtility.GetThrowSpeedForMaxDistance(maxThrowRange, 0, 0);

            // The lowest angle that reaches the target's height and distance at full speed; NaN
            // means the target is out of reach, so the style fails.
            var startAngle = TrajectoryUtility.GetMinThrowAngleForDistanceWithAltitude(distance, endPoint.Y - startPoint.Y, maxSpeed);
            if (float.IsNaN(startAngle))
            {
                return false;
            }

            // Upper speed for this style, for example a cap of 10 with Medium's 0.75 gives 7.5.
            var maxRotationSpeed = maxSpeed * trajectoryConfigEntry.ForceLimits.Y;
            var adjustedStartAngle = MathExtensions.Clamp(startAngle, trajectoryConfigEntry.AngleLimits.X, trajectoryConfigEntry.AngleLimits.Y);
            // If even the lowest reachable angle lies outside this style's window, no angle the
            // search can try fits; for example 25 fails Low and Medium but passes High.
            if ((startAngle < trajectoryConfigEntry.AngleLimits.X) || (startAngle > trajectoryConfigEntry.AngleLimits.Y))
            {
                return false;
            }

            // Searches upward from the lowest reachable angle within this style's limits and
            // speed.
            var currentTrajectory = FindValidTrajectoryParameters(gameworldInstance.RuntimeGrid, trajectoryPath, trajectoryConfigEntry, maxRotationSpeed, adjustedStartAngle, startPoint, endPoint);
            if (currentTrajectory.WasSuccessfull)
            {
                // A bounce point is only computed when the target is more than 3.5 away
                // horizontally; the contact point is taken one unit short of the target along the
                // arc.
                var adjustedDistance = distance - 1;
                if (adjustedDistance > 2.5f)
                {
                    var throwDirection = (new Vector3D(endPoint.X, 0, endPoint.Z) - new Vector3D(startPoint.X, 0, startPoint.Z)).Normalize();
                    var contactPosition = TrajectoryUtility.GetPosAt(startPoint, throwDirection, currentTrajectory.Speed, currentTrajectory.Angle, adjustedDistance);

                    // The contact point's horizontal position is turned back into a grid cell so
                    // its ground height and path index can be looked up.
                    var bounceGridPosition = gameworldInstance.RuntimeGrid.MapToCellCoordinates(new Vector2D(contactPosition.X, contactPosition.Z));

                    var endCell = trajectoryPath.Last();
                    // Find returns null when no link starts at the bounce cell; the condition
                    // below then skips the half that reads preEndCell.Height.
                    var preEndCell = trajectoryPath.Find(c => c.FromCell.Position == bounceGridPosition);
                    // The bounce is skipped when the last link is raised above its cell and the
                    // contact cell's ground is below it, or when the same holds for the link
                    // leaving the contact cell.
                    if (!((endCell.Cell.Height < endCell.Height) && (gameworldInstance.RuntimeGrid[bounceGridPosition].Height < endCell.Height) || (preEndCell != null) && (endCell.Cell.Height < preEndCell.Height) && (gameworldInstance.RuntimeGrid[bounceGridPosition].Height < preEndCell.Height)))
                    {
                        // The contact point is dropped onto the contact cell's ground height.
                        contactPosition = new Vector3D(contactPosition.X, gameworldInstance.RuntimeGrid[bounceGridPosition].Height, contactPosition.Z);

                        // A bounce arc is built only when the main arc's recorded end ground is at
                        // or below the contact ground.
                        if (currentTrajectory.EndCellPosition.Y <= contactPosition.Y)
                        {
                            // The lowest angle that reaches the contact point at full speed starts
                            // the bounce search.
                            var bounceAngle = TrajectoryUtility.GetMinThrowAngleForDistanceWithAltitude(adjustedDistance, contactPosition.Y - startPoint.Y, maxSpeed);
                            var newPath = new List<IRuntimeGridLink>();
                            // The path is cut after the link that enters the contact cell; if no
                            // link enters it, FindIndex gives -1 and the new path is empty.
                            var idxToBounceCell = trajectoryPath.FindIndex(c => c.Cell.Position == bounceGridPosition);
                            for (var i = 0; i <= idxToBounceCell; i++)
                            {
                                newPath.Add(trajectoryPath[i]);
                            }

                            // The bounce search uses the base configuration and the full speed cap
                            // rather than this style's reduced cap.
                            var bounceTrajectory = FindValidTrajectoryParameters(gameworldInstance.RuntimeGrid, newPath, BaseTrajectoryConfig, maxSpeed, bounceAngle, startPoint, contactPosition);
                            bounceTrajectory.ThrowStyleID = trajectoryConfigEntry.ThrowStyleID;

                            // End positions are forced to the contact point whether or not the
                            // bounce search succeeded.
                            bounceTrajectory.EndCellPosition = contactPosition;
                            bounceTrajectory.EndPosition = contactPosition;
                            if (bounceTrajectory.WasSuccessfull)
                            {
                                // A failed bounce search leaves the main arc without a bounce.
                                currentTrajectory.BounceTrajectory = bounceTrajectory;
                            }
                            trajectoryPath = newPath;
                        }
                    }
                }
            }

            if (currentTrajectory.WasSuccessfull)
            {
                findValidTrajectory = currentTrajectory;
                // Relabels the result with the first style whose angle and scaled speed windows
                // contain it; the impact-angle window is not checked here. Angle 10 at half the
                // speed cap becomes Low, while angle 30 at 0.8 of the cap matches only High. With
                // no match, the style set during the search is kept.
                foreach (var trajectoryConfig in TrajectoryConfiguration)
                {
                    if ((findValidTrajectory.Angle >= trajectoryConfig.AngleLimits.X) && (findValidTrajectory.Angle <= trajectoryConfig.AngleLimits.Y)
                        && (findValidTrajectory.Speed >= trajectoryConfig.ForceLimits.X * maxSpeed) && (findValidTrajectory.Speed <= trajectoryConfig.ForceLimits.Y * maxSpeed))
                    {
                        findValidTrajectory.ThrowStyleID = trajectoryConfig.ThrowStyleID;
                        break;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Steps the angle upward by one from startAngle to the style's upper angle limit and
        /// returns the first arc that passes EvaluateTrajectory and lands within the style's
        /// impact-angle window; for example, a start of 10 and a limit of 20 tries 11 angles.
        /// </summary>
        private static TrajectoryResult FindValidTrajectoryParameters(
            IRuntimeGrid runtimeGrid,
            List<IRuntimeGridLink> trajectoryPath,
            TrajectoryConfigEntry trajectoryConfigEntry,
            float maxSpeed,
            float startAngle,
            Vector3D startPoint,
            Vector3D endPoint)
        {
            // minSpeed is only reported in the failure result.
            var minSpeed = maxSpeed * trajectoryConfigEntry.ForceLimits.X;
            var distance = new Vector3D(endPoint.X - startPoint.X, 0, endPoint.Z - startPoint.Z).Abs();
            var distanceDir = (new Vector3D(endPoint.X, 0, endPoint.Z) - new Vector3D(startPoint.X, 0, startPoint.Z)).Normalize();

            TrajectoryResult currentTrajectory = null;
            var angle = startAngle;
            var startPositionWithoutY = new Vector3D(startPoint.X, 0, startPoint.Z);
            while ((currentTrajectory == null || !currentTrajectory.WasSuccessfull) && (angle <= trajectoryConfigEntry.AngleLimits.Y))
            {
                // Speed that lands this angle exactly on the end point; NaN means the angle cannot
                // reach it, so it is skipped.
                var speed = TrajectoryUtility.GetSpeed(distance, angle, startPoint.Y, endPoint.Y);
                if (!float.IsNaN(speed))
                {
                    currentTrajectory = EvaluateTrajectory(runtimeGrid, trajectoryPath, startPoint, endPoint, distanceDir, distance, speed, angle, maxSpeed, startPositionWithoutY);
                    currentTrajectory.ThrowStyleID = trajectoryConfigEntry.ThrowStyleID;
                    // An arc that clears every obstacle still fails if it lands too shallow or too
                    // steep for this style.
                    if ((currentTrajectory.AngleOfImpact < trajectoryConfigEntry.AngleOfImpact.X) || (currentTrajectory.AngleOfImpact > trajectoryConfigEntry.AngleOfImpact.Y))
                    {
                        currentTrajectory.WasSuccessfull = false;
                    }

                    if (currentTrajectory.WasSuccessfull)
                    {
                        // Length is only computed for the arc that is returned.
                        currentTrajectory.TrajectoryLength = TrajectoryUtility.ApproximateTrajectoryLength(currentTrajectory);
                        return currentTrajectory;
                    }
                }
                angle += 1;
            }

            // On failure the angle is reported as 0 and the speed as minSpeed, unlike the NaN
            // failure values used by the callers.
            return new TrajectoryResult { Angle = 0.0f, Speed = minSpeed, WasSuccessfull = false, ThrowStyleID = trajectoryConfigEntry.ThrowStyleID, StartPosition = startPoint };
        }

        /// <summary>
        /// Evaluates one fixed angle without searching, then adds a bounce arc in the same way as
        /// CheckTrajectory; the result is returned whether it succeeded or not.
        /// </summary>
        public static TrajectoryResult GetTrajectoryResultWithParameter(
            IGameworldInstance gameworldInstance,
            IRuntimeGridCell cell,
            Entity entity,
            IntVector2D? modifiedSourcePosition,
            float startHeight,
            float angle)
        {
            var losDirection = new Bresenham(gameworldInstance.RuntimeGrid);
            var sourcePosition = modifiedSourcePosition ?? entity.GetAgentGridPosition();

            var destinationPosition = cell.Position;

            var path = losDirection.Resolve(sourcePosition, destinationPosition);

            var sourcePositionVectorRep = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(sourcePosition);
            var destinationPositionVectorRep = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(destinationPosition);

            // Unlike CheckTrajectory, the start uses the source cell's centre and ground height
            // plus the given startHeight.
            var startPoint = new Vector3D(sourcePositionVectorRep.X, gameworldInstance.RuntimeGrid[sourcePosition].Height + startHeight, sourcePositionVectorRep.Y);
            var startPointWithoutY = new Vector3D(sourcePositionVectorRep.X, 0, sourcePositionVectorRep.Y);
            var endPoint = new Vector3D(destinationPositionVectorRep.X, cell.Height, destinationPositionVectorRep.Y);

            var direction = new Vector3D(endPoint.X - startPoint.X, 0, endPoint.Z - startPoint.Z);
            var directionWithouthY = direction.Normalize();
            var distance = direction.Abs();

            // Speed is derived from the given angle alone; no throw range limits it.
            var speed = TrajectoryUtility.GetSpeed(distance, angle, startPoint.Y, endPoint.Y);

            // A speed cap of Single.MaxValue and a disabled end-height check mean only the
            // obstacles on the path can make this arc fail.
            var currentTrajectory = EvaluateTrajectory(gameworldInstance.RuntimeGrid, path, startPoint, endPoint, directionWithouthY, distance, speed, angle, Single.MaxValue, startPointWithoutY, false);
            // Length is set even for an arc that failed.
            currentTrajectory.TrajectoryLength = TrajectoryUtility.ApproximateTrajectoryLength(currentTrajectory);

            if (currentTrajectory.WasSuccessfull)
            {
                // Throws evaluated here never step aside.
                currentTrajectory.SideStepDirection = IntVector2D.Zero;
                var adjustedDistance = distance - 1;
                // Same bounce threshold as CheckTrajectory: the target must be more than 3.5 away
                // horizontally, and the contact point is one unit short of it.
                if (adjustedDistance > 2.5f)
                {
                    var throwDirection = (new Vector3D(endPoint.X, 0, endPoint.Z) - new Vector3D(startPoint.X, 0, startPoint.Z)).Normalize();
                    var contactPosition = TrajectoryUtility.GetPosAt(startPoint, throwDirection, currentTrajectory.Speed, currentTrajectory.Angle, adjustedDistance);

                    var bounceGridPosition = gameworldInstance.RuntimeGrid.MapToCellCoordinates(new Vector2D(contactPosition.X, contactPosition.Z));

                    var endCell = path.Last();
                    var preEndCell = path.Find(c => c.FromCell.Position == bounceGridPosition);
                    // The bounce is skipped under the same raised-link conditions as in
                    // CheckTrajectory.
                    if (!((endCell.Cell.Height < endCell.Height) && (gameworldInstance.RuntimeGrid[bounceGridPosition].Height < endCell.Height)
                        || (preEndCell != null) && (endCell.Cell.Height < preEndCell.Height) && (gameworldInstance.RuntimeGrid[bounceGridPosition].Height < preEndCell.Height)))
                    {

                        contactPosition = new Vector3D(contactPosition.X, gameworldInstance.RuntimeGrid[bounceGridPosition].Height, contactPosition.Z);
                        // Uses the ground height at the contact point as the end height, and feeds
                        // the result in as the speed cap of the bounce search.
                        var speedBeforeTrow = TrajectoryUtility.GetSpeed(adjustedDistance, angle, startPoint.Y, contactPosition.Y);
                        if (currentTrajectory.EndCellPosition.Y <= contactPosition.Y)
                        {
                            var newPath = new List<IRuntimeGridLink>();
                            // The path is cut after the link that enters the contact cell; a -1
                            // index leaves it empty.
                            var idxToBounceCell = path.FindIndex(c => c.Cell.Position == bounceGridPosition);
                            for (var i = 0; i <= idxToBounceCell; i++)
                            {
                                newPath.Add(path[i]);
                            }
                            
                            // The bounce search starts at the caller's angle, not at a freshly
                            // computed lowest angle.
                            var bounceTrajectory = FindValidTrajectoryParameters(gameworldInstance.RuntimeGrid, newPath, BaseTrajectoryConfig, speedBeforeTrow, angle, startPoint, contactPosition);
                            // The bounce keeps the base configuration's style, not a reclassified
                            // one.
                            bounceTrajectory.ThrowStyleID = BaseTrajectoryConfig.ThrowStyleID;
                            
                            // End positions are pinned to the contact point before the success
                            // check.
                            bounceTrajectory.EndCellPosition = contactPosition;
                            bounceTrajectory.EndPosition = contactPosition;
                            if (bounceTrajectory.WasSuccessfull)
                            {
                                currentTrajectory.BounceTrajectory = bounceTrajectory;
                            }
                            path = newPath;
                        }
                    }
                }
            }
            
            return currentTrajectory;
        }

        /// <summary>
        /// Walks the path link by link, sampling the arc above the from-cell centre, the link
        /// midpoint and the to-cell centre. It stops at the first link where a check sets a block
        /// type and records the furthest reachable point. It succeeds only if every link passes,
        /// and then the end is exactly endPoint.
        /// </summary>
        private static TrajectoryResult EvaluateTrajectory(IRuntimeGrid runtimeGrid, List<IRuntimeGridLink> trajectoryPath, Vector3D startPoint, Vector3D endPoint, Vector3D directionWihtoutY, float distance, float speed, float angle, float maxSpeed, Vector3D startPositionWithoutY, bool executeEndPositionHeightCheck = true)
        {
            // The style ID is left at 0 here; callers overwrite it.
            var result = new TrajectoryResult { Angle = angle, Speed = speed, StartPosition = startPoint, ThrowStyleID = 0 };
            // The speed is recomputed rather than taken from the argument, so the cap applies to
            // the speed that lands this angle on the end point.
            if (TrajectoryUtility.GetSpeed(distance, angle, startPoint.Y, endPoint.Y) > maxSpeed)
            {
                result.WasSuccessfull = false;
                result.BlockType = TrajectoryBlockType.Other;
                return result;
            }

            if (executeEndPositionHeightCheck)
            {
                // Rejects an arc whose height at the target distance misses the target's height by
                // more than 0.75.
                var trajectoryHeight = TrajectoryUtility.GetPosAt(startPoint, directionWihtoutY, speed, angle, distance).Y;
                if (System.Math.Abs(trajectoryHeight - endPoint.Y) > 0.75f)
                {
                    result.WasSuccessfull = false;
                    result.BlockType = TrajectoryBlockType.Other;
                    return result;
                }
            }

            foreach (var link in trajectoryPath)
            {
                var fromCellValid = true;
                var toCellValidValid = true;
                var middleValid = true;
                
                // Half a link step gives the boundary between the two cells, which is where the
                // link's own height data is checked.
                var offset = link.Direction.ToVector().ToVector3D() * 0.5f;
                var fromPosition = runtimeGrid.MapToWorldCoordinates(link.FromCell.Position);
                var middleWorldPosition = new Vector3D(fromPosition.X + offset.X, 0.0f, fromPosition.Y + offset.Z);
                var middleOfCellDist = (middleWorldPosition - startPositionWithoutY).Abs();
                // Each sample is found by its horizontal distance from the start, assuming the
                // samples lie along the throw direction.
                var middlePointTrajectoryPosition = TrajectoryUtility.GetPosAt(startPoint, directionWihtoutY, speed, angle, middleOfCellDist);

                var toWorldPosition = runtimeGrid.MapToWorldCoordinates(link.Cell.Position);
                var toPosition = new Vector3D(toWorldPosition.X, 0, toWorldPosition.Y);
                var toCellDist = (toPosition - startPositionWithoutY).Abs();
                if (toCellDist > distance)
                { // should be at least a magnitude smaller than one cell, so this should not happen
                    toCellDist = distance;
                }
                // The to-cell sample is never taken beyond the target distance.
                var toCellTrajectoryPosition = TrajectoryUtility.GetPosAt(startPoint, directionWihtoutY, speed, angle, toCellDist);

                var fromWorldPosition = runtimeGrid.MapToWorldCoordinates(link.FromCell.Position);
                var fromCellPosition = new Vector3D(fromWorldPosition.X, 0, fromWorldPosition.Y);
                var fromCellDist = (fromCellPosition - startPositionWithoutY).Abs();

                var fromCellTrajectoryPosition = TrajectoryUtility.GetPosAt(startPoint, directionWihtoutY, speed, angle, fromCellDist);

                var linkDirection = link.Direction.ToVector();

                // Each lookup yields the height entries just below and just above the sampled arc
                // height; the upper ones feed the roof checks and the lower ones supply ground
                // heights for end positions.
                link.Cell.GameGridCell.LineOfSightHeightData.GetBounds(toCellTrajectoryPosition.Y, out var cellToLowerLoS, out var cellToHigherLoS);
                link.FromCell.GameGridCell.LineOfSightHeightData.GetBounds(fromCellTrajectoryPosition.Y, out var cellFromLowerLoS, out var cellFromHigherLoS);

                link.LineOfSightHeightData.GetBounds(middlePointTrajectoryPosition.Y, out var linkLowerLoS, out var linkHigherLoS);
                
                // Each axis distance measures how far a sample lies from the link's boundary along
                // the link direction only.
                var fromAxisDistance = new Vector3D((fromCellTrajectoryPosition.X - middleWorldPosition.X) * linkDirection.X, 0, (fromCellTrajectoryPosition.Z - middleWorldPosition.Z) * linkDirection.Y).Abs();
                var middleAxisDistance = new Vector3D((middlePointTrajectoryPosition.X - middleWorldPosition.X) * linkDirection.X, 0, (middlePointTrajectoryPosition.Z - middleWorldPosition.Z) * linkDirection.Y).Abs();
                var toAxisDistance = new Vector3D((toCellTrajectoryPosition.X - middleWorldPosition.X) * linkDirection.X, 0, (toCellTrajectoryPosition.Z - middleWorldPosition.Z) * linkDirection.Y).Abs();

                var comparablePointY = middlePointTrajectoryPosition.Y;
                // Whichever sample is closest to the boundary is checked against the link's own
                // height data; the midpoint wins unless another is strictly closer, and on a tie
                // between from and to the from sample is used.
                if ((fromAxisDistance < middleAxisDistance) && (fromAxisDistance <= toAxisDistance))
                {
                    comparablePointY = fromCellTrajectoryPosition.Y;
                }
                else if ((toAxisDistance < middleAxisDistance) && (toAxisDistance < fromAxisDistance))
                {
                    comparablePointY = toCellTrajectoryPosition.Y;
                }

                toCellValidValid &= ValidateLineOfSightHightData(link.LineOfSightHeightData, comparablePointY, result);

                // Each sample is checked against the height data of whichever cell centre it is
                // horizontally nearer, with ties going to the from cell.
                var distanceFromYtoMiddle = new Vector3D(fromCellTrajectoryPosition.X - fromCellPosition.X, 0, fromCellTrajectoryPosition.Z - fromCellPosition.Z).Abs();
                var distanceFromXtoMiddle = new Vector3D(fromCellTrajectoryPosition.X - toPosition.X, 0, fromCellTrajectoryPosition.Z - toPosition.Z).Abs();

                if (distanceFromYtoMiddle <= distanceFromXtoMiddle)
                {
                    fromCellValid &=ValidateLineOfSightHightData(link.FromCell.GameGridCell.LineOfSightHeightData, fromCellTrajectoryPosition.Y, result);
                }
                else
                {
                    fromCellValid &= ValidateLineOfSightHightData(link.Cell.GameGridCell.LineOfSightHeightData, fromCellTrajectoryPosition.Y, result);
                }

                var distanceToFromYtoMiddle = new Vector3D(toCellTrajectoryPosition.X - fromCellPosition.X, 0, toCellTrajectoryPosition.Z - fromCellPosition.Z).Abs();
                var distanceToFromXtoMiddle = new Vector3D(toCellTrajectoryPosition.X - toPosition.X, 0, toCellTrajectoryPosition.Z - toPosition.Z).Abs();

                if (distanceToFromYtoMiddle <= distanceToFromXtoMiddle)
                {
                    middleValid &= ValidateLineOfSightHightData(link.FromCell.GameGridCell.LineOfSightHeightData, toCellTrajectoryPosition.Y, result);
                }
                else
                {
                    middleValid &= ValidateLineOfSightHightData(link.Cell.GameGridCell.LineOfSightHeightData, toCellTrajectoryPosition.Y, result);
                }

                var distanceToFYtoMiddle = new Vector3D(middlePointTrajectoryPosition.X - fromCellPosition.X, 0, middlePointTrajectoryPosition.Z - fromCellPosition.Z).Abs();
                var distanceToFXtoMiddle = new Vector3D(middlePointTrajectoryPosition.X - toPosition.X, 0, middlePointTrajectoryPosition.Z - toPosition.Z).Abs();

                if (distanceToFYtoMiddle <= distanceToFXtoMiddle)
                {
                    toCellValidValid &= ValidateLineOfSightHightData(link.FromCell.GameGridCell.LineOfSightHeightData, middlePointTrajectoryPosition.Y, result);
                }
                else
                {
                    toCellValidValid &= ValidateLineOfSightHightData(link.Cell.GameGridCell.LineOfSightHeightData, middlePointTrajectoryPosition.Y, result);
                }

                // Each roof check fails when its height reaches the bottom of the entry above, or
                // when there is no entry above, which returns false without changing the result.
                toCellValidValid &= ValidateRoofTop(linkHigherLoS, fromCellTrajectoryPosition.Y, result);
                middleValid &= ValidateRoofTop(cellToHigherLoS, middlePointTrajectoryPosition.Y, result);
                toCellValidValid &= ValidateRoofTop(linkHigherLoS, toCellTrajectoryPosition.Y, result);
                fromCellValid &= ValidateRoofTop(cellFromHigherLoS, middlePointTrajectoryPosition.Y, result);

                // Leaving a cell that has ground below the arc for one that has none, while the
                // arc is already below that ground, counts as a roof block.
                if (cellFromLowerLoS != null && cellToLowerLoS == null && toCellTrajectoryPosition.Y < cellFromLowerLoS.MaxHeight)
                {
                    result.WasSuccessfull = false;
                    result.BlockType = TrajectoryBlockType.Roof;
                    middleValid = false;
                }

                // Only checks that set a block type end the walk here; a flag cleared only by a
                // missing upper bound continues to the next link.
                if (result.BlockType != TrajectoryBlockType.NotBlocked)
                {
                    var endCellHeight = link.Cell.Height;

                    // The end moves forward stage by stage: from sample, then midpoint, then to
                    // sample, each only if every earlier stage passed. If the from stage fails,
                    // the end recorded for the previous link is kept.
                    if (fromCellValid)
                    {
                        result.EndPosition = fromCellTrajectoryPosition;
                        result.EndCellPosition = new Vector3D(fromCellTrajectoryPosition.X, cellFromLowerLoS?.MaxHeight ?? 0, fromCellTrajectoryPosition.Z);
                        if (toCellValidValid)
                        {
                            result.EndPosition = middlePointTrajectoryPosition;
                            // EndCellPosition keeps the sampled horizontal point but takes the
                            // ground height below it, or 0 when no lower entry exists.
                            result.EndCellPosition = new Vector3D(middlePointTrajectoryPosition.X, linkLowerLoS?.MaxHeight ?? 0, middlePointTrajectoryPosition.Z);
                            if (middleValid)
                            {
                                result.EndPosition = toCellTrajectoryPosition;
                                result.EndCellPosition = new Vector3D(toCellTrajectoryPosition.X, cellToLowerLoS?.MaxHeight ?? 0, toCellTrajectoryPosition.Z);
                            }
                            else
                            {
                                // Bisects between the midpoint and the to-cell distances to refine
                                // the furthest reachable point; four halvings shrink a half-cell
                                // interval of 0.5 to 0.03125.
                                var low = middleOfCellDist;
                                var high = toCellDist;
                                var lastTargetHeight = middlePointTrajectoryPosition.Y;

                                for (int iteration = 0; iteration < 4; iteration++)
                                {
                                    HeightDataEntry<CellLoSBlockingType> tempLower, tempHigher;
                                    var middleValid2 = true;
                                    var mid = (low + high) / 2;
                                    var tryFindTrajectoryPunktResult = TrajectoryUtility.GetPosAt(startPoint, directionWihtoutY, speed, angle, mid);
                                    var distanceToFYtoMiddle2 = new Vector3D(tryFindTrajectoryPunktResult.X - fromCellPosition.X, 0, tryFindTrajectoryPunktResult.Z - fromCellPosition.Z).Abs();
                                    var distanceToFXtoMiddle2 = new Vector3D(tryFindTrajectoryPunktResult.X - toPosition.X, 0, tryFindTrajectoryPunktResult.Z - toPosition.Z).Abs();

                                    // The link's own data is only checked when the probe lies
                                    // within 0.1 of the boundary along the link direction.
                                    if (new Vector3D((tryFindTrajectoryPunktResult.X - middleWorldPosition.X) * linkDirection.X, 0,
                                        (tryFindTrajectoryPunktResult.Z - middleWorldPosition.Z) * linkDirection.Y).Abs() < 0.1f)
                                    {
                                        middleValid2 &= ValidateLineOfSightHightData(link.LineOfSightHeightData, tryFindTrajectoryPunktResult.Y, result);
                                    }
                                    if (distanceToFYtoMiddle2 <= distanceToFXtoMiddle2)
                                    {
                                        link.FromCell.GameGridCell.LineOfSightHeightData.GetBounds(tryFindTrajectoryPunktResult.Y, out tempLower, out tempHigher);
                                        middleValid2 &= ValidateLineOfSightHightData(link.FromCell.GameGridCell.LineOfSightHeightData, tryFindTrajectoryPunktResult.Y, result);
                                        // The roof check uses the last reachable height rather
                                        // than the probe's height.
                                        middleValid2 &= ValidateRoofTop(tempHigher, lastTargetHeight, result);
                                    }
                                    else
                                    {
                                        link.Cell.GameGridCell.LineOfSightHeightData.GetBounds(tryFindTrajectoryPunktResult.Y, out tempLower, out tempHigher);
                                        middleValid2 &= ValidateLineOfSightHightData(link.Cell.GameGridCell.LineOfSightHeightData, tryFindTrajectoryPunktResult.Y, result);
                                        middleValid2 &= ValidateRoofTop(tempHigher, lastTargetHeight, result);
                                    }

                                    if (middleValid2)
                                    {
                                        result.EndPosition = tryFindTrajectoryPunktResult;
                                        // Without a lower entry, the ground height falls back to
                                        // the to cell's height.
                                        result.EndCellPosition = new Vector3D(tryFindTrajectoryPunktResult.X, tempLower?.MaxHeight ?? endCellHeight, tryFindTrajectoryPunktResult.Z);
                                        lastTargetHeight = tryFindTrajectoryPunktResult.Y;
                                        // A reachable probe moves the lower bound forward; a
                                        // blocked one pulls the upper bound back.
                                        low = mid;
                                    }
                                    else
                                    {
                                        high = mid;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Same bisection, between the from-cell and midpoint distances, when
                            // the link or midpoint stage fails.
                            var low = fromCellDist;
                            var high = middleOfCellDist;
                            var lastTargetHeight = fromCellTrajectoryPosition.Y;

                            for (int iteration = 0; iteration < 4; iteration++)
                            {
                                HeightDataEntry<CellLoSBlockingType> tempLower, tempHigher;
                                var middleValid2 = true;
                                var mid = (low + high) / 2;
                                var tryFindTrajectoryPunktResult = TrajectoryUtility.GetPosAt(startPoint, directionWihtoutY, speed, angle, mid);
                                var distanceToFYtoMiddle2 = new Vector3D(tryFindTrajectoryPunktResult.X - fromCellPosition.X, 0, tryFindTrajectoryPunktResult.Z - fromCellPosition.Z).Abs();
                                var distanceToFXtoMiddle2 = new Vector3D(tryFindTrajectoryPunktResult.X - toPosition.X, 0, tryFindTrajectoryPunktResult.Z - toPosition.Z).Abs();

                                if (new Vector3D((tryFindTrajectoryPunktResult.X - middleWorldPosition.X) * linkDirection.X, 0,
                                              (tryFindTrajectoryPunktResult.Z - middleWorldPosition.Z) * linkDirection.Y).Abs() < 0.1f)
                                {
                                    middleValid2 &= ValidateLineOfSightHightData(link.LineOfSightHeightData, tryFindTrajectoryPunktResult.Y, result);
                                }
                                if (distanceToFYtoMiddle2 <= distanceToFXtoMiddle2)
                                {
                                    link.FromCell.GameGridCell.LineOfSightHeightData.GetBounds(tryFindTrajectoryPunktResult.Y, out tempLower, out tempHigher);
                                    middleValid2 &= ValidateLineOfSightHightData(link.FromCell.GameGridCell.LineOfSightHeightData, tryFindTrajectoryPunktResult.Y, result);
                                    middleValid2 &= ValidateRoofTop(tempHigher, lastTargetHeight, result);
                                }
                                else
                                {
                                    link.Cell.GameGridCell.LineOfSightHeightData.GetBounds(tryFindTrajectoryPunktResult.Y, out tempLower, out tempHigher);
                                    middleValid2 &= ValidateLineOfSightHightData(link.Cell.GameGridCell.LineOfSightHeightData, tryFindTrajectoryPunktResult.Y, result);
                                    middleValid2 &= ValidateRoofTop(tempHigher, lastTargetHeight, result);
                                }

                                if (middleValid2)
                                {
                                    result.EndPosition = tryFindTrajectoryPunktResult;
                                    result.EndCellPosition = new Vector3D(tryFindTrajectoryPunktResult.X, tempLower?.MaxHeight ?? endCellHeight, tryFindTrajectoryPunktResult.Z);
                                    lastTargetHeight = tryFindTrajectoryPunktResult.Y;
                                    low = mid;
                                }
                                else
                                {
                                    high = mid;
                                }
                            }
                        }
                    }
                    return result;
                }
                // A clear link records its to-cell sample as the reach so far, with the to cell's
                // centre at its ground height as EndCellPosition.
                result.EndPosition = toCellTrajectoryPosition;
                result.EndCellPosition = toPosition + new Vector3D(0.0f, link.Cell.Height, 0.0f);
            }

            // Every link passed, so the arc ends exactly at the target and the impact angle is
            // computed from this final result.
            result.EndPosition = endPoint;
            result.EndCellPosition = endPoint;
            result.WasSuccessfull = true;
            result.BlockType = TrajectoryBlockType.NotBlocked;
            result.AngleOfImpact = TrajectoryUtility.GetAngleOfImpact(result);
            return result;
        }

        /// <summary>
        /// Evaluate falls back to non-blocking when no data covers the height. A blocking hit marks
        /// the result as failed with a Link block, unless a Roof block is already recorded, which
        /// is never downgraded.
        /// </summary>
        private static bool ValidateLineOfSightHightData(IHeightData<CellLoSBlockingType> lineOfSightHeightData, float height, TrajectoryResult trajectoryResult)
        {
            if (lineOfSightHeightData.Evaluate(height, CellLoSBlockingType.IsNotBlocking) ==
                CellLoSBlockingType.IsBlocking)
            {
                trajectoryResult.WasSuccessfull = false;
                trajectoryResult.BlockType = trajectoryResult.BlockType != TrajectoryBlockType.Roof
                                      ? TrajectoryBlockType.Link
                                      : trajectoryResult.BlockType;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails when the height reaches the bottom of the entry above it and marks the result as a
        /// Roof block.
        /// </summary>
        private static bool ValidateRoofTop(HeightDataEntry<CellLoSBlockingType> higherHeightBound, float height, TrajectoryResult trajectoryResult)
        {
            // A missing upper bound returns false but leaves the result untouched, so the caller's
            // flag is cleared without setting a block type.
            if (higherHeightBound == null)
            {
                return false;
            }

            if (height >= higherHeightBound.MinHeight)
            {
                trajectoryResult.WasSuccessfull = false;
                trajectoryResult.BlockType = TrajectoryBlockType.Roof;
                return false;
            }
            return true;
        }
    }
}
