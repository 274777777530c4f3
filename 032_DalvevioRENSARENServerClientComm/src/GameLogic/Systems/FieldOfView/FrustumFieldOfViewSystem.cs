/*
 * Computes each observer's visible tiles with a breadth-first walk over grid cell links, starting
 * from the observer's cell. It keeps cells within the range radius and inside the view cone, then
 * publishes a FieldOfViewChangedEvent with the result. Range and angle always come from the
 * entity's status values, and the work is skipped when ComputedPosition already equals the new
 * position. During the walk it also builds frustum planes from the line-of-sight height data of
 * outward links and writes them to the log. The constructor prepares that height data on every
 * link of the grid before any event arrives, and VisibleAgents is never touched here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.FieldOfView
{
    public class FrustumFieldOfViewSystem : AnEventPublisher, IFieldOfViewSystem,
        IEventListener <MovingEvent>
    {
        private const int FovRangeStatusValueId = 458803;
        private const int FovAngleStatusValueId = 458805;

        private readonly EntitySystem mEntitySystem;
        private readonly IRuntimeGrid mRuntimeGrid;

        public FrustumFieldOfViewSystem(IRuntimeGrid runtimeGrid, EntitySystem entitySystem)
        {
            mRuntimeGrid  = runtimeGrid;
            mEntitySystem = entitySystem;

            var dimensions = runtimeGrid.Dimensions;
            // Optimize is called once on each link of every cell in the grid, so construction cost
            // grows with the grid size.
            for (int i = 0; i < dimensions.X; i++)
            {
                for (int j = 0; j < dimensions.Y; j++)
                {
                    foreach (var link in mRuntimeGrid[new IntVector2D(i, j)].Links.All)
                    {
                        link.LineOfSightHeightData.Optimize();
                    }
                }
            }
        }

        public void On(MovingEvent eventData)
        {
            var entity = eventData.Entity;

            FieldOfViewComponent fieldOfViewComponent;
            // A mover without a view triggers nothing here, and other observers' visible entities
            // are not refreshed.
            if (!entity.TryGetComponent <FieldOfViewComponent>(out fieldOfViewComponent))
            {
                return;
            }

            var position = eventData.Position;
            UpdateFieldOfView(entity, position, fieldOfViewComponent);
        }

        public void UpdateAll()
        {
            mEntitySystem.ExecuteForComponent <FieldOfViewComponent, IPositionComponent>(UpdateFieldOfView);
        }

        private void UpdateFieldOfView(Entity entity, FieldOfViewComponent fieldOfViewComponent, IPositionComponent positionComponent)
        {
            // Forwards the component's grid position, with no null check on the component.
            UpdateFieldOfView(entity, positionComponent.GridPosition, fieldOfViewComponent);
        }

        private void UpdateFieldOfView(Entity entity, IntVector2D position, FieldOfViewComponent fieldOfViewComponent)
        {
            if (fieldOfViewComponent.ComputedPosition ==
                position)
            {
                return;
            }

            // The component's FovRange and FovAngle are ignored here. A missing status value gives
            // 0: a range of 0 leaves only the origin cell, and an angle of 0 means a full-circle
            // view.
            var fovRange = (int)entity.GetStatusValueOrDefault(FovRangeStatusValueId, 0f);

            var fovAngle = (int)entity.GetStatusValueOrDefault(FovAngleStatusValueId, 0f);

            var viewDirection = IntVector2D.Up;

            if (fovAngle > 0 && fovAngle < 360)
            {
                IPositionComponent positionComponent;
                if (entity.TryGetComponent <IPositionComponent>(out positionComponent))
                {
                    viewDirection = positionComponent.ViewDirection;
                }
                else
                {
                    Logger.Default.Error(string.Format("{0}.{1}(entity: {2}, position: {3}): Can't calculate angle without a position component", nameof(FrustumFieldOfViewSystem), "UpdateFieldOfView", entity, position));
                    return;
                }
            }

            var result = ComputeFov(position, viewDirection, fovRange, fovAngle);

            fieldOfViewComponent.VisibleTiles     = result.TotalResult;
            fieldOfViewComponent.ComputedPosition = position;

            Publish(new FieldOfViewChangedEvent(entity, result));
        }

        private FovResult ComputeFov(IntVector2D origin, IntVector2D direction, int range, int angle)
        {
            var fov = new FovResult();

            // Cells are marked visited on dequeue, so the check below only skips links to cells
            // already expanded; two neighbours can both queue a cell before that happens.
            var visited = new HashSet<IRuntimeGridCell>();

            var position = mRuntimeGrid[origin];

            var queue = new Queue<IRuntimeGridCell>();
            queue.Enqueue(position);

            int rangeSquared = range * range;

            var planes = new List<FrustrumPlane>();

            while (queue.Count > 0)
            {
                var cell = queue.Dequeue();
                visited.Add(cell);

                foreach (var link in cell.Links.All)
                {
                    if (visited.Contains(link.Cell))
                    {
                        continue;
                    }

                    var delta = link.Cell.Position - origin;
                    // Links to cells beyond the range radius are neither turned into planes nor
                    // queued, which confines the walk to cells within range that are reachable
                    // through links.
                    if (delta.SquaredAbs() > rangeSquared)
                    {
                        continue;
                    }

                    // Zero deltas count as West or North, so a cell on origin's row or column matches
                    // the West or North link as well as the link pointing away.
                    DirectionType xDir = delta.X > 0 ? DirectionType.East : DirectionType.West;
                    DirectionType yDir = delta.Y > 0 ? DirectionType.South : DirectionType.North;

                    // Only links leading away from origin, or any straight link from the origin
                    // cell itself, produce frustum planes; every in-range link is still queued.
                    if (link.Direction == xDir || link.Direction == yDir ||
                        (cell == position && link.Direction.IsStraight()))
                    {
                        var cellCenter = mRuntimeGrid.MapToWorldCoordinates(cell.Position);
                        // Halving the link direction puts frustrumPointOutside on the cell edge
                        // facing the neighbour, and the perpendicular runs along that edge.
                        // Example: a direction vector (1,0) gives half (0.5,0) and right (0,0.5),
                        // so A is center+(0.5,-0.5) and B is center+(0.5,0.5).
                        var frustrumDirection = (link.Direction.ToVector()).ToVector2D() / 2f;
                        var frustrumPointOutside = cellCenter + frustrumDirection;
                        var frustrumRight = new Vector2D(-frustrumDirection.Y, frustrumDirection.X);

                        var frustrumPointA = frustrumPointOutside - frustrumRight;
                        var frustrumPointB = frustrumPointOutside + frustrumRight;

                        CalculateFrustrumPlanes(link, frustrumPointA, frustrumPointB, planes);
                    }

                    queue.Enqueue(link.Cell);
                }

                // The origin cell is always included; any other cell must fall inside the cone,
                // tested on its offset from origin.
                if (cell == position || IsInsideViewCone(cell.Position - origin, direction, angle))
                {
                    fov.TotalResult.Add(cell.Position);
                }
            }

            var message = new System.Text.StringBuilder();
            // Planes are grouped by the cell they start from and logged at Info level, one line
            // each, on every computation.
            foreach (var group in planes.GroupBy(f => f.Position))
            {
                foreach (var plane in group)
                {
                    message.AppendLine($"{plane.Position} {plane.Direction} {plane.TopLeft} {plane.BottomRight}");
                }
            }

            Logger.Default.Info(message.ToString());

            return fov;
        }

        private static bool IsInsideViewCone(IntVector2D delta, IntVector2D direction, int angle)
        {
            // An angle of 0 or less, or of 360 or more, means there is no cone, so every offset
            // passes.
            if (angle <= 0 || angle >= 360)
            {
                return true;
            }

            // A zero-length offset or direction counts as inside.
            double lengths = Math.Sqrt(delta.SquaredAbs()) * Math.Sqrt(direction.SquaredAbs());
            if (lengths <= 0)
            {
                return true;
            }

            double dot = (double)delta.X * direction.X + (double)delta.Y * direction.Y;
            // Compares the cosine of the angle between offset and direction with cos(angle/2),
            // since angle·π/360 is half the angle in radians. Example: with angle 90 and direction
            // (1,0), offset (2,1) gives 2/√5 ≈ 0.894 ≥ 0.707 and is inside, while offset (1,2)
            // gives 0.447 and is outside.
            return dot / lengths >= Math.Cos(angle * Math.PI / 360.0);
        }

        /// <summary>
        /// One vertical quad at a link's edge, spanning the heights of one height entry; Position
        /// and Direction record the source cell and the link direction.
        /// </summary>
        private class FrustrumPlane
        {
            public readonly Vector3D TopLeft,
                                     TopRight;

            public readonly Vector3D BottomLeft,
                                     BottomRight;

            public DirectionType Direction;

            public IntVector2D Position;

            public FrustrumPlane(Vector3D topLeft, Vector3D topRight, Vector3D bottomLeft, Vector3D bottomRight)
            {
                TopLeft     = topLeft;
                TopRight    = topRight;
                BottomLeft  = bottomLeft;
                BottomRight = bottomRight;
            }
        }

        private void CalculateFrustrumPlanes(IRuntimeGridLink link, Vector2D frustrumPointA, Vector2D frustrumPointB, List<FrustrumPlane> shadowFrustrums)
        {
            // Adds one plane per height entry, with the top corners at MaxHeight and the bottom
            // corners at MinHeight, each tagged with the link's source cell and direction.
            foreach (var heightEntry in link.LineOfSightHeightData)
            {
                shadowFrustrums.Add(new FrustrumPlane(ToVector3(frustrumPointA, heightEntry.MaxHeight), ToVector3(frustrumPointB, heightEntry.MaxHeight), ToVector3(frustrumPointA, heightEntry.MinHeight), ToVector3(frustrumPointB, heightEntry.MinHeight)) { Position = link.FromCell.Position, Direction = link.Direction });
            }
        }

        /// <summary>
        /// Places the 2D point on the horizontal X/Z plane and puts the height in Y.
        /// </summary>
        private static Vector3D ToVector3(Vector2D xz, float y)
        {
            return new Vector3D(xz.X, y, xz.Y);
        }
    }
}
