/*
 * Turns an entity's AreaOfEffectComponent into tiles on the runtime grid: it picks the covered
 * cells, stamps occupation and visibility tile templates onto them, records a lifetime for each
 * cell and registers one movement trigger that runs the component's enter, stay and leave
 * activities. SpawnAreaOfEffect builds the area from a sphere around the entity, while
 * SpawnAreaOfEffectFromSaveGame rebuilds grid state and a trigger from the cells already stored in
 * ActiveEffectTiles. CheckExpiredAreaOfEffectTiles ages those cells by one per call and clears
 * expired ones from the grid and from every trigger. The ComponentRemovedEvent handler unregisters
 * the component's triggers.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    using TileEffect = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.TileEffect;

    public class AreaOfEffectSystem : IAreaOfEffectSystem, IEventSystemInterest, IEventListener<ComponentRemovedEvent>
    {
        private readonly GameworldInstance mGameworldInstance;

        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public AreaOfEffectSystem(GameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
        {
            mGameworldInstance = gameworldInstance;
            mRandomNumberGenerator = randomNumberGenerator;
        }

        /// <summary>
        /// Returns only the cells that actually received an effect, which may be fewer than the
        /// sphere covers. An entity without an AreaOfEffectComponent gets an empty list, with no
        /// grid change and no trigger.
        /// </summary>
        public List<IntVector2D> SpawnAreaOfEffect(Entity entity)
        {
            if (!entity.TryGetComponent(out AreaOfEffectComponent component))
            {
                return new List<IntVector2D>();
            }

            IRuntimeGrid runtimeGrid = mGameworldInstance.RuntimeGrid;

            IntVector2D entityPosition = entity.GetAgentGridPosition();
            Vector3D entityPosition3d = LosWorldPosition.PositionToVector3D(entityPosition, runtimeGrid, null);

            // Cells within AreaOfEffectRange of the entity's 3D position, turned into a list that
            // is handed to ApplyLineOfSight unless the component ignores line of sight.
            var coveredArea = mGameworldInstance.AreaCalculator.CalculateSphereArea(entityPosition3d, component.AreaOfEffectRange, runtimeGrid).ToList();

            if (!component.IgnoreLineOfSight)
            {
                AreaCalculator.ApplyLineOfSight(coveredArea, mGameworldInstance.LineOfSightEvaluator, LosEntity.FromEntity(entity));
            }

            // May be null. It is created on the first cell that has a visibility template and then
            // reused for the remaining cells, so at most one component is added.
            var tileVisibility = entity.GetComponent<TileVisibilityComponent>();

            var newEffectAreaTiles = new List<SerializableIntVector2>();
            var addedEffectTiles = new List<IntVector2D>();

            foreach (var tile in coveredArea)
            {
                // A cell rejected by the spread behaviour gets no occupation, visibility, lifetime
                // or trigger entry. With no spread behaviour set, every covered cell is kept.
                if (
                    component.SpreadAreaBehaviour != null &&
                    !component.SpreadAreaBehaviour.SpreadToCell(entityPosition, tile, component.AreaOfEffectRange, mRandomNumberGenerator))
                {
                    continue;
                }

                var occupationTile = component.OccupationTile;

                if (occupationTile != null)
                {
                    var occupationTileCopy = (OccupationTile)occupationTile.Instantiate();
                    // The position is the cell minus the template's own relative position; for
                    // example, cell (6,3) with template offset (1,0) gives (5,3).
                    occupationTileCopy.RelativePosition = (SerializableIntVector2)(tile - (IntVector2D)occupationTile.RelativePosition);

                    if (component.TileOccupationProcessor != null)
                    {
                        // The processor may return a different tile, and whatever it returns is
                        // what gets added to the grid for this entity.
                        occupationTileCopy = component.TileOccupationProcessor.Process(mGameworldInstance, entity, occupationTileCopy);
                    }

                    runtimeGrid[tile].AddOccupation(entity, occupationTileCopy);
                }

                var visibilityTile = component.VisibilityTile;

                if (visibilityTile != null)
                {
                    var visibilityTileCopy = visibilityTile.Instantiate();
                    // Visibility offsets are relative to the entity: an entity at (4,4) and a cell
                    // at (6,3) give (2,-1).
                    visibilityTileCopy.RelativePosition = (SerializableIntVector2)(tile - entityPosition);

                    if (tileVisibility == null)
                    {
                        tileVisibility = new TileVisibilityComponent();
                        entity.AddComponent(tileVisibility);
                    }

                    if (component.TileVisibilityProcessor != null)
                    {
                        visibilityTileCopy = component.TileVisibilityProcessor.Process(mGameworldInstance, entity, visibilityTileCopy);
                    }

                    tileVisibility.SetTileModifications(visibilityTileCopy);
                }

                newEffectAreaTiles.Add(new SerializableIntVector2 { X = tile.X, Y = tile.Y });
                addedEffectTiles.Add(tile);

                // Without a duration behaviour, a cell lasts int.MaxValue calls of
                // CheckExpiredAreaOfEffectTiles, so in practice it does not expire.
                int duration = int.MaxValue;

                if (component.EffectTileDurationBehaviour != null)
                {
                    duration = component.EffectTileDurationBehaviour.GetDuration(entityPosition, tile);
                }

                var effectTile = new TileEffect { CurrentLifeTime = 0, LifeTime = duration };
                // Stores a lifetime counter starting at 0 for each cell; the expiry check and the
                // save-game path both read this map.
                component.ActiveEffectTiles.Add(tile, effectTile);
            }

            // One trigger covering all accepted cells is added per call, even when that list is
            // empty.
            CreateMovementTrigger(newEffectAreaTiles, component);
            return addedEffectTiles;
        }

        /// <summary>
        /// Restores grid state for a loaded area. Instead of recomputing the sphere it walks the
        /// cells already in ActiveEffectTiles, so no line of sight, spread roll or new duration is
        /// applied, and the stored lifetimes are kept.
        /// </summary>
        public List<IntVector2D> SpawnAreaOfEffectFromSaveGame(Entity entity)
        {
            if (!entity.TryGetComponent(out AreaOfEffectComponent component))
            {
                return new List<IntVector2D>();
            }

            var newEffectAreaTiles = new List<SerializableIntVector2>();

            IRuntimeGrid runtimeGrid = mGameworldInstance.RuntimeGrid;

            IntVector2D entityPosition = entity.GetAgentGridPosition();
            Vector3D entityPosition3d = LosWorldPosition.PositionToVector3D(entityPosition, runtimeGrid, null);

            var tileVisibility = entity.GetComponent<TileVisibilityComponent>();

            foreach (var effectTilePair in component.ActiveEffectTiles)
            {
                var occupationTile = component.OccupationTile;

                if (occupationTile != null)
                {
                    var occupationTileCopy = (OccupationTile)occupationTile.Instantiate();
                    occupationTileCopy.RelativePosition = (SerializableIntVector2)(effectTilePair.Key - (IntVector2D)occupationTile.RelativePosition);

                    if (component.TileOccupationProcessor != null)
                    {
                        occupationTileCopy = component.TileOccupationProcessor.Process(mGameworldInstance, entity, occupationTileCopy);
                    }

                    runtimeGrid[effectTilePair.Key].AddOccupation(entity, occupationTileCopy);
                }

                var visibilityTile = component.VisibilityTile;

                if (visibilityTile != null)
                {
                    var visibilityTileCopy = visibilityTile.Instantiate();
                    visibilityTileCopy.RelativePosition = (SerializableIntVector2)(effectTilePair.Key - entityPosition);

                    if (tileVisibility == null)
                    {
                        tileVisibility = new TileVisibilityComponent();
                        entity.AddComponent(tileVisibility);
                    }

                    if (component.TileVisibilityProcessor != null)
                    {
                        visibilityTileCopy = component.TileVisibilityProcessor.Process(mGameworldInstance, entity, visibilityTileCopy);
                    }

                    tileVisibility.SetTileModifications(visibilityTileCopy);
                }

                newEffectAreaTiles.Add(new SerializableIntVector2 { X = effectTilePair.Key.X, Y = effectTilePair.Key.Y });
            }


            CreateMovementTrigger(newEffectAreaTiles, component);
            return component.ActiveEffectTiles.Keys.ToList();
        }

        /// <summary>
        /// Copies only each activity's Id into the definition. The trigger is not one-shot, so it
        /// keeps firing until it is removed.
        /// </summary>
        private void CreateMovementTrigger(List<SerializableIntVector2> triggerArea, AreaOfEffectComponent areaOfEffectComponent)
        {
            var definition = new MovementTriggerDefinition
            {
                TriggerArea = triggerArea.ToArray(),
                OnEnterActivities = areaOfEffectComponent.OnEnterActivities.Select(m => new ActivityRef() { ActivityId = m.Id }).ToArray(),
                OnLeaveActivities = areaOfEffectComponent.OnExitActivities.Select(m => new ActivityRef() { ActivityId = m.Id }).ToArray(),
                OnStayActivities = areaOfEffectComponent.OnStayActivities.Select(m => new ActivityRef() { ActivityId = m.Id }).ToArray(),
                FireOnEachTile = areaOfEffectComponent.FireOnEachTile,
                OneShotTrigger = false
            };

            ARuntimeMovementTrigger trigger = mGameworldInstance.TileTriggerController.AddMovementTrigger(definition);
            // Kept on the component so that expiry can shrink the trigger's area and removing the
            // component can unregister it.
            areaOfEffectComponent.MovementTriggers.Add(trigger);

            // Feeds every positioned entity's current cell to the new trigger, so entities already
            // standing in the area are evaluated without having to move first.
            foreach (var entity in mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IPositionComponent>())
            {
                trigger.OnEntityPositionUpdate(entity, entity.GetAgentGridPosition());
            }
        }

        /// <summary>
        /// Call once per tick. Each stored cell's CurrentLifeTime goes up by one, and the cell is
        /// reported once it reaches its LifeTime; for example, LifeTime 3 expires on the third
        /// call.
        /// </summary>
        public List<TileEffect> CheckExpiredAreaOfEffectTiles(Entity entity)
        {
            if (!entity.TryGetComponent(out AreaOfEffectComponent component))
            {
                return new List<TileEffect>();
            }

            var expiredEffectTiles = new List<TileEffect>();

            foreach (var key in component.ActiveEffectTiles.Keys.ToList())
            {
                component.ActiveEffectTiles[key].CurrentLifeTime++;

                if (component.ActiveEffectTiles[key].CurrentLifeTime >= component.ActiveEffectTiles[key].LifeTime)
                {
                    // An expired cell has this entity's grid data cleared and is dropped from
                    // every trigger of the component, so entering it no longer fires activities.
                    mGameworldInstance.RuntimeGrid[key].Clear(entity);
                    expiredEffectTiles.Add(component.ActiveEffectTiles[key]);

                    foreach (var trigger in component.MovementTriggers)
                    {
                        trigger.RemovePositionFromTriggerArea(key);
                    }
                }
            }

            return expiredEffectTiles;
        }

        public void On(ComponentRemovedEvent eventData)
        {
            if (!(eventData.Component is AreaOfEffectComponent component))
            {
                return;
            }

            foreach (var trigger in component.MovementTriggers)
            {
                mGameworldInstance.TileTriggerController.RemoveTrigger(trigger);
            }
        }
    }
}
