/*
 * Keeps each observer's set of visible grid tiles and visible entities current as entities spawn,
 * move, change status values or lose their field-of-view component. Event handlers lead into
 * UpdateFieldOfView. It skips the work when the stored ComputedPosition already equals the new
 * position. Otherwise it rebuilds VisibleTiles from a range-and-angle test over the grid,
 * refreshes that observer's VisibleAgents and publishes a FieldOfViewChangedEvent. The spawn, move
 * and status handlers then rerun ComputeVisibleEntities for every observer, because one entity's
 * change can alter what the others see. Handlers that need a fresh computation at an unchanged
 * position first reset ComputedPosition to InvalidVector.
 */
using System;
using System.Collections.Generic;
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
    public class CircularFieldOfViewSystem : AnEventPublisher, IFieldOfViewSystem,
        IEventListener <MovingEvent>,
        IEventListener <EntitySpawnVisualizationEvent>,
        IEventListener <StatusValueChangedEvent>,
        IEventListener <ComponentRemovedEvent>
    {
        /// <summary>
        /// These status value ids are read for range and angle only when the component's own
        /// FovRange or FovAngle is -1; a missing status value yields 0.
        /// </summary>
        private const int FovRangeStatusValueId = 458803;
        private const int FovAngleStatusValueId = 458805;

        private readonly EntitySystem mEntitySystem;
        private readonly IRuntimeGrid mRuntimeGrid;

        public CircularFieldOfViewSystem(IRuntimeGrid runtimeGrid, EntitySystem entitySystem)
        {
            mRuntimeGrid = runtimeGrid;
            mEntitySystem = entitySystem;
        }

        public void On(EntitySpawnVisualizationEvent eventData)
        {
            var entity = eventData.Entity;

            // An entity without a position component returns here, before the visibility pass, so
            // its spawn changes nothing in this system.
            if (!entity.HasComponent <IPositionComponent>())
            {
                return;
            }

            FieldOfViewComponent fieldOfViewComponent;
            if (entity.TryGetComponent <FieldOfViewComponent>(out fieldOfViewComponent))
            {
                // Resetting the cached position defeats the same-position guard in
                // UpdateFieldOfView, so the tiles are recomputed even if the entity spawned where
                // it was last computed.
                fieldOfViewComponent.ComputedPosition = IntVector2D.InvalidVector;
                fieldOfViewComponent.VisibleTiles     = new HashSet <IntVector2D>();
                UpdateFieldOfView(entity, EntitySystemExtensions.GetAgentGridPosition(entity), fieldOfViewComponent);
            }
            UpdateAllVisibleEntities();
        }

        public void On(MovingEvent eventData)
        {
            var entity = eventData.Entity;

            FieldOfViewComponent fieldOfViewComponent;
            if (entity.TryGetComponent <FieldOfViewComponent>(out fieldOfViewComponent))
            {
                // The event's position is used rather than the component's grid position, so the
                // view is computed for the position the event reports.
                var position = eventData.Position;
                UpdateFieldOfView(entity, position, fieldOfViewComponent);
            }
            // This runs for every moving entity, with or without a view, since a mover can enter
            // or leave other observers' views.
            UpdateAllVisibleEntities();
        }

        public void UpdateAll()
        {
            mEntitySystem.ExecuteForComponent <FieldOfViewComponent, IPositionComponent>(UpdateFieldOfView);
        }

        private void UpdateAllVisibleEntities()
        {
            mEntitySystem.ExecuteForComponent <FieldOfViewComponent>(ComputeVisibleEntities);
        }

        private void UpdateFieldOfView(Entity entity, IntVector2D position, FieldOfViewComponent fieldOfViewComponent)
        {
            // Position is the only cache key: a turn in view direction or a new range alone does
            // not recompute unless ComputedPosition was invalidated first, as the spawn and status
            // handlers do.
            if (fieldOfViewComponent.ComputedPosition ==
                position)
            {
                return;
            }

            var fovRange = fieldOfViewComponent.FovRange == -1
                               ? (int)entity.GetStatusValueOrDefault(FovRangeStatusValueId, 0f)
                               : fieldOfViewComponent.FovRange;

            var fovAngle = fieldOfViewComponent.FovAngle == -1
                               ? (int)entity.GetStatusValueOrDefault(FovAngleStatusValueId, 0f)
                               : fieldOfViewComponent.FovAngle;

            var viewDirection = IntVector2D.Up;

            // An angle of 0 or less, or of 360 or more, means a full circle, so no direction is
            // needed and Up stays as an unused placeholder.
            if (fovAngle > 0 && fovAngle < 360)
            {
                IPositionComponent positionComponent;
                if (entity.TryGetComponent <IPositionComponent>(out positionComponent))
                {
                    viewDirection = positionComponent.ViewDirection;
                }
                else
                {
                    Logger.Default.Error(string.Format("{0}.{1}(entity: {2}, position: {3}): Can't calculate angle without a position component", nameof(CircularFieldOfViewSystem), "UpdateFieldOfView", entity, position));
                    return;
                }
            }

            var result = ComputeVisibleTiles(position, viewDirection, fovRange, fovAngle);

            fieldOfViewComponent.VisibleTiles     = result.TotalResult;
            fieldOfViewComponent.ComputedPosition = position;

            // VisibleTiles is set before this call because ComputeVisibleEntities reads the new
            // tile set.
            ComputeVisibleEntities(entity, fieldOfViewComponent);

            Publish(new FieldOfViewChangedEvent(entity, result));
        }

        private void ComputeVisibleEntities(Entity ofViewComponent, FieldOfViewComponent fieldOfViewComponent)
        {
            // An observer whose tiles were never computed keeps its previous VisibleAgents instead
            // of having them cleared.
            if (fieldOfViewComponent.VisibleTiles == null)
            {
                return;
            }

            fieldOfViewComponent.VisibleAgents.Clear();

            foreach (var entity in mEntitySystem.Query(e => e.HasComponent <TileVisibilityComponent>() &&
                                                       e.HasComponent <IPositionComponent>()))
            {
                var position        = entity.GetAgentGridPosition();
                var tileVisibleTile = entity.GetComponent <TileVisibilityComponent>();
                // An entity counts as visible when any tile it covers (its grid position plus one
                // of its relative offsets) lies in the observer's tiles; the break adds it only
                // once.
                foreach (var visibilityTile in tileVisibleTile.Visibilities)
                {
                    var tilePosition = position + (IntVector2D)visibilityTile.RelativePosition;
                    if (fieldOfViewComponent.VisibleTiles.Contains(tilePosition))
                    {
                        fieldOfViewComponent.VisibleAgents.Add(entity);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only the square of side 2·range+1 around origin is scanned, clamped to the grid.
        /// Example: origin (1,5) with range 3 on a 10×10 grid scans x 0..4 and y 2..8. Tile (3,7)
        /// has squared length 8 ≤ 9 and stays, while (4,7) has 13 and is dropped.
        /// </summary>
        private FovResult ComputeVisibleTiles(IntVector2D origin, IntVector2D direction, int range, int angle)
        {
            var fov = new FovResult();

            // The cosine of half the cone angle is the dot-product threshold. For angle 90 it is
            // about 0.707, so tiles more than 45 degrees off the view direction are rejected.
            var cosAngleHalf     = (float)Math.Cos((angle / 2f) * Math.PI / 180);
            var normalizedVector = direction.Normalize();

            int rangeSquared = range * range;
            var gridBounds   = mRuntimeGrid.Dimensions;
            var x0           = Math.Max(0, origin.X - range);
            var x1           = Math.Min(gridBounds.X - 1, origin.X + range);
            var y0           = Math.Max(0, origin.Y - range);
            var y1           = Math.Min(gridBounds.Y - 1, origin.Y + range);

            for (var x = x0; x <= x1; x++)
            {
                for (var y = y0; y <= y1; y++)
                {
                    int deltaX        = x - origin.X;
                    int deltaY        = y - origin.Y;
                    int squaredLength = deltaX * deltaX + deltaY * deltaY;

                    if (squaredLength > rangeSquared)
                    {
                        continue;
                    }

                    if (angle > 0 && angle < 360)
                    {
                        float length = (float)Math.Sqrt(squaredLength);
                        var tileDirection = new Vector2D(deltaX / length, deltaY / length);
                        if (Vector2D.DotProduct(normalizedVector, tileDirection) < cosAngleHalf)
                        {
                            continue;
                        }
                    }

                    fov.TotalResult.Add(new IntVector2D(x, y));
                }
            }

            return(fov);
        }

        private void UpdateFieldOfView(Entity entity, FieldOfViewComponent fieldOfViewComponent, IPositionComponent positionComponent)
        {
            // When the position component is absent, the update is skipped entirely.
            if (positionComponent != null)
            {
                UpdateFieldOfView(entity, positionComponent.GridPosition, fieldOfViewComponent);
            }
        }

        public void On(StatusValueChangedEvent eventData)
        {
            if (eventData.StatusValueModification.ID == FovRangeStatusValueId ||
                eventData.StatusValueModification.ID == FovAngleStatusValueId)
            {
                FieldOfViewComponent fieldOfViewComponent;
                if (eventData.Entity.TryGetComponent <FieldOfViewComponent>(out fieldOfViewComponent))
                {
                    // Invalidating the stored position forces a recompute at the same spot under
                    // the new range or angle; both the range id and the angle id trigger this.
                    fieldOfViewComponent.ComputedPosition = IntVector2D.InvalidVector;
                    UpdateFieldOfView(eventData.Entity, fieldOfViewComponent, eventData.Entity.GetComponent <IPositionComponent>());
                }

                UpdateAllVisibleEntities();
            }
        }

        public void On(ComponentRemovedEvent eventData)
        {
            // Publishing an empty result lets listeners drop the tiles of an entity that no longer
            // has a view; nothing else is recomputed.
            if (eventData.Component is FieldOfViewComponent)
            {
                Publish(new FieldOfViewChangedEvent(eventData.Entity, new FovResult()));
            }
        }
    }
}
