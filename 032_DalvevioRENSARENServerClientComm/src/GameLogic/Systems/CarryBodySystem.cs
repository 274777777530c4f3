/*
 * Drops whatever entity a carrier is holding and puts it back on the grid, and makes player agents
 * drop what they carry before the gameworld instance is disposed. RemoveCarriedEntity removes the
 * carrier's CarriedEntityComponent and reactivates the carried entity's deactivated position
 * component. It then places the entity at the carrier's grid position, both in game logic and in
 * the visualization.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.Events;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
	public class CarryBodySystem : ICarryBodySystem,
								   IEventListener<PreGameworldInstanceDisposedEvent>
	{
		private readonly IGameworldInstance mGameworldInstance;

		public CarryBodySystem(IGameworldInstance gameworldInstance)
		{
			mGameworldInstance = gameworldInstance;
		}

		public Entity RemoveCarriedEntity(Entity source)
		{
			// Returns null when nothing is carried, whether the component is missing or holds no
			// entity, so callers can call this without checking first.
			if (!source.TryGetComponent(out CarriedEntityComponent carriedEntityComponent) || carriedEntityComponent.Entity == null)
				return null;
			Entity carriedEntity = carriedEntityComponent.Entity;

			EntitySystem entitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem;
			entitySystem.RemoveComponent(source, carriedEntityComponent, true);

			// reactivate position component of carried entity
			if (carriedEntity.TryGetDeactivatedComponent(out IPositionComponent positionComponent))
			{
				entitySystem.ReactivateComponent(carriedEntity, positionComponent);

				// set the last visual position of the carried character.
				global::RENSAREN.Core.Compatibility.Math.IntVector2D currentGridPosition = source.GetAgentGridPosition();
				// Both the logical position and the pushed visual position come from the carrier's
				// grid cell, so the dropped entity appears where its carrier stands.
				positionComponent.Update(currentGridPosition, true);
				mGameworldInstance.VisualizationItemFactory.PushVisualPosition(carriedEntity, currentGridPosition);
			}

			return carriedEntity;
		}
		
		public void On(PreGameworldInstanceDisposedEvent eventData)
		{
			foreach (Entity e in mGameworldInstance.MetaSystemsContext.EntitySystem.Query(e => e.HasComponent<IsPlayerAgentComponent>()))
				RemoveCarriedEntity(e);
		}
	}
}
