/*
 * Moves a throw's target to a random nearby cell to model a positional miss, then recomputes the
 * trajectory for that cell. It runs only when the parameters' usage matches the execution case's
 * usage. Candidates come from a cone toward the original target, limited to cells between 0.75 and
 * 1.2 times the original distance. The source workspace is marked as a positional miss. Random
 * candidates are then tried until a trajectory does not end at (0, 0). That trajectory, with the
 * throw style carried over, becomes the workspace's trajectory result, and the target position
 * follows it.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Trajectory;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RepositionTargetTrajectoryCalculation : ASourceCalculation
    {
        private const float NEAR_DISTANCE_FACTOR = 0.75f;
        private const float FAR_DISTANCE_FACTOR = 1.2f;

        private const int DERIVATION_ANGLE = 20;

        [UsedImplicitly]
        public RepositionTargetTrajectoryCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters parameters)
        {
            if (ExecutionCase.Usage != parameters.Usage)
            {
                return;
            }

            var sourceWorkspace = parameters.SourceWorkspace;

            IntVector2D sourcePosition = parameters.Source.GetAgentGridPosition();
            float distance = sourcePosition.CalculateCustomDistance(parameters.TargetPosition);
            float nearThrowDistance = distance * NEAR_DISTANCE_FACTOR;
            // The far bound is truncated to int while the near bound stays a float. With a
            // distance of 10, the cone reaches 12 and cells closer than 7.5 are dropped.
            var farThrowDistance = (int)(distance * FAR_DISTANCE_FACTOR);
            IntVector2D[] shuffledGridPositions = parameters.GameworldInstance.AreaCalculator
                .CalculateConeArea(sourcePosition, parameters.TargetPosition - sourcePosition, farThrowDistance,
                    DERIVATION_ANGLE)
                .Where(c => c.CalculateCustomDistance(sourcePosition) >= nearThrowDistance)
                .ToArray();

            // This first pick sets the target position before any trajectory is tested, so the
            // target has moved even if no candidate later passes.
            IntVector2D shuffledGridPosition = parameters.RandomNumberGenerator.SelectRandomItem(shuffledGridPositions);

            parameters.TargetPosition = shuffledGridPosition;

            sourceWorkspace.PositionalMiss = true;

            // These defaults apply when the existing trajectory result was not successful. A
            // successful one supplies its throw style and angle, and the throw style id checked
            // below lowers the force to 1.0.
            float throwForce = 1.6f;
            float angle = 45;

            int throwStyle = 3276803;
            if (parameters.SourceWorkspace.TrajectoryResult.WasSuccessfull)
            {
                throwStyle = parameters.SourceWorkspace.TrajectoryResult.ThrowStyleID;
                if (throwStyle == 3276801)
                {
                    throwForce = 1.0f;
                }

                angle = parameters.SourceWorkspace.TrajectoryResult.Angle;
            }

            bool validShuffledGridPositionFound = false;
            var i = 0;
            // Each failed attempt draws another random cell from the same array, and at most
            // shuffledGridPositions.Length attempts are made. If all of them fail, the workspace
            // keeps its previous trajectory result.
            while (!validShuffledGridPositionFound && i < shuffledGridPositions.Length)
            {
                TrajectoryResult trajectoryResult = Trajectory.GetTrajectoryResultWithParameter(
                    parameters.GameworldInstance,
                    parameters.GameworldInstance.RuntimeGrid[shuffledGridPosition],
                    parameters.Source, parameters.SourceWorkspace.ModifiedSourcePosition,
                    throwForce, angle);

                // An end cell position whose X and Y are both zero is treated as no usable
                // trajectory for this cell.
                if (trajectoryResult.EndCellPosition.X == 0 && trajectoryResult.EndCellPosition.Y == 0)
                {
                    shuffledGridPosition = parameters.RandomNumberGenerator.SelectRandomItem(shuffledGridPositions);
                    i++;
                    continue;
                }

                validShuffledGridPositionFound = true;
                parameters.TargetPosition = shuffledGridPosition;
                trajectoryResult.ThrowStyleID = throwStyle;
                // An unsuccessful trajectory is still accepted. The target becomes the grid cell
                // mapped from the end cell's X and Z, and the result is then marked successful.
                if (!trajectoryResult.WasSuccessfull)
                {
                    IntVector2D replaceTargetGridPosition =
                        parameters.GameworldInstance.RuntimeGrid.MapToCellCoordinates(new Vector2D(
                            trajectoryResult.EndCellPosition.X, trajectoryResult.EndCellPosition.Z));
                    parameters.TargetPosition = replaceTargetGridPosition;
                    trajectoryResult.WasSuccessfull = true;
                }

                // Later calculations in the activity read this trajectory through the source
                // workspace.
                parameters.SourceWorkspace.TrajectoryResult = trajectoryResult;
            }
        }
    }
}
