/*
 * Stamps a light source's precomputed LightArea cells onto the runtime grid when an
 * ALightAreaComponent is added, and registers a movement trigger for those cells. It unregisters
 * that trigger when the component is removed. For each cell the occupation template is
 * instantiated, optionally processed and added to the grid for the entity. Unlike the
 * area-of-effect system, there is no visibility tile, lifetime or expiry here.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.AreaOfEffect
{
    public class LightAreaSystem : ILightAreaSystem, IEventListener<ComponentAddedEvent<ALightAreaComponent>>, IEventSystemInterest, IEventListener<ComponentRemovedEvent>
    {
        private readonly GameworldInstance mGameworldInstance;

        public LightAreaSystem(GameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
        }

        public void On(ComponentAddedEvent<ALightAreaComponent> eventData)
        {
            Entity entity = eventData.Entity;

            // The component is looked up on the entity again rather than taken from the event. If
            // it is no longer there, nothing is added.
            if (!entity.TryGetComponent(out ALightAreaComponent component))
            {
                return;
            }

            var effectAreaTiles = new System.Collections.Generic.List<SerializableIntVector2>();

            IRuntimeGrid runtimeGrid = mGameworldInstance.RuntimeGrid;

            foreach (var cells in component.LightArea)
            {
                var occupationTile = component.OccupationTile;

                if (occupationTile != null)
                {
                    var occupationTileCopy = (OccupationTile)occupationTile.Instantiate();
                    // The offset is the cell minus the template's relative position, the same rule
                    // the area-of-effect system uses.
                    occupationTileCopy.RelativePosition = (SerializableIntVector2)(new IntVector2D(cells.X, cells.Y) - (IntVector2D)occupationTile.RelativePosition);

                    if (component.TileOccupationProcessor != null)
                    {
                        occupationTileCopy = component.TileOccupationProcessor.Process(mGameworldInstance, entity, occupationTileCopy);
                    }

                    runtimeGrid[(IntVector2D)cells].AddOccupation(entity, occupationTileCopy);
                }

                effectAreaTiles.Add(new SerializableIntVector2 { X = cells.X, Y = cells.Y });
            }


            // The light-specific definition also carries the source entity. Each activity
            // reference copies ActivityId, Context and StringContext, not just the id.
            MovementTriggerDefinition movementTriggerDefinition = new LightAreaMovementTriggerDefinition
            {
                LightSource = eventData.Entity,
                TriggerArea = effectAreaTiles.ToArray(),
                OnEnterActivities = component.OnEnterActivities.Select(m => new ActivityRef() { ActivityId = m.ActivityId, Context = m.Context, StringContext = m.StringContext }).ToArray(),
                OnLeaveActivities = component.OnExitActivities.Select(m => new ActivityRef() { ActivityId = m.ActivityId, Context = m.Context, StringContext = m.StringContext }).ToArray(),
                OnStayActivities = component.OnStayActivities.Select(m => new ActivityRef() { ActivityId = m.ActivityId, Context = m.Context, StringContext = m.StringContext }).ToArray(),
                FireOnEachTile = component.FireOnEachTile,
                OneShotTrigger = false
            };

            ARuntimeMovementTrigger trigger = mGameworldInstance.TileTriggerController.AddMovementTrigger(movementTriggerDefinition);
            component.MovementTriggers.Add(trigger);

            // Replays every positioned entity's current cell, so anything already inside the light
            // is seen by the new trigger.
            foreach (var positionEntity in mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IPositionComponent>())
            {
                trigger.OnEntityPositionUpdate(positionEntity, positionEntity.GetAgentGridPosition());
            }
        }

        /// <summary>
        /// Unregisters every trigger stored on the removed component; grid occupations are not
        /// touched in this handler.
        /// </summary>
        public void On(ComponentRemovedEvent eventData)
        {
            if (!(eventData.Component is ALightAreaComponent component))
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
