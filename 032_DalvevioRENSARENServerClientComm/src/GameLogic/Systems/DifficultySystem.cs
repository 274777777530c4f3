/*
 * Sets up difficulty state components as they are added. Each new DifficultyStateComponent takes
 * its starting state from the campaign entity's difficulty status value, and then the state system
 * initializes it.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
	public class DifficultySystem : IDifficultySystem,
									IEventListener<ComponentAddedEvent<DifficultyStateComponent>>
	{
		private const int STATUSVALUE_DIFFICULTY_LVL = 0x190000;

		private readonly EntitySystem mEntitySystem;
		private readonly IStateSystem mStateSystem;

		public DifficultySystem(EntitySystem entitySystem, IStateSystem stateSystem)
		{
			mEntitySystem = entitySystem;
			mStateSystem = stateSystem;
		}

		public void On(ComponentAddedEvent<DifficultyStateComponent> eventData)
		{
			// Set the initial state for our difficulty state component from the status value.
			Entity campaignEntity = mEntitySystem.GetCampaignEntity();
			// The float status value is cast to an int state id, which truncates it (2.7 becomes
			// 2); a missing value gives 0. InitialStateId is assigned before InitStateComponent
			// runs so that call sees the campaign value.
			eventData.Component.InitialStateId = (int)campaignEntity.GetStatusValueOrDefault(STATUSVALUE_DIFFICULTY_LVL, 0f);

			mStateSystem.InitStateComponent(eventData.Entity, eventData.Component);
		}
	}
}
