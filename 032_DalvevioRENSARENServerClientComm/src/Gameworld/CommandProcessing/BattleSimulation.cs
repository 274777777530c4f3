/*
 * Runs a team-based battle on top of the shared simulation base. Turns follow a TeamSequence built
 * from the environment entity's team components. After each turn step, the battle asks the mission
 * outcome tracker whether the mission has ended. When it has, the simulation stops, publishes a
 * visualization queue holding the mission-end item and then the return-to-world-map item, and
 * raises a VictoryEvent. A disconnecting human player is removed from every team, and their
 * control components pass to another human player if one remains. Disposal runs the battle cleanup
 * activity for each player agent before the base class disposes.
 */
using Dalvevio.Core.Compatibility.AoT;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
	public sealed class BattleSimulation : ASimulation, IBattleSimulation
	{
		public BattleSimulation(IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(gameworldInstance, randomNumberGenerator) {}

		public override void ProcessPlayerDisconnect(int playerID)
		{
			// Only human-controlled components with a non-zero player ID count. This one list is
			// used both to find fallback players and, below, to reassign the leaver's components.
			var playerControlComponents = mGameworldInstance
				.MetaSystemsContext
				.EntitySystem.GetAllComponents<ControlComponent>()
				.Where(c => !c.IsAIControlled && c.PlayerId != 0)
				.ToList();

			// Example: components owned by players 3, 5, 3 and 7 give the distinct IDs [3, 5, 7].
			// Removing leaver 3 leaves [5, 7], so 5 becomes the fallback because it was seen
			// first.
			var fallbackPlayerIds = playerControlComponents.Select(c => c.PlayerId).Distinct(new AotCompatibleComparer<int>()).ToList();
			fallbackPlayerIds.Remove(playerID);

			// Teams are updated before the early return, so the leaver is removed from every team
			// even when no other human player is left to take over.
			foreach (var team in mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>())
			{
				team.RemoveHumanPlayer(playerID);
			}

			if (!fallbackPlayerIds.Any())
				return;

			var fallbackPlayerId = fallbackPlayerIds.First();

			// Only components still owned by the leaver are reassigned; components of other
			// players keep their owner.
			foreach (var controlComponent in playerControlComponents)
			{
				if (controlComponent.PlayerId == playerID)
				{
					controlComponent.PlayerId = fallbackPlayerId;
				}
			}
		}

		protected override void ContinueOrEndTurn()
		{
			// The base turn step runs first, so the end check below sees the outcome of that step.
			base.ContinueOrEndTurn();

			using (new VisualizationUnitPublisher(mGameworldInstance))
			{
				CheckAndExecuteBattleEnd();
			}
		}

		public void CheckAndExecuteBattleEnd()
		{
			if (!mGameworldInstance.MissionOutcomeTrackingSystem.HasMissionEnded)
				return;

			Logger.Default.Info(nameof(BattleSimulation) + "." + nameof(CheckAndExecuteBattleEnd) + "(): Battle HAS ended!");

			// The simulation is stopped before the end visualization and the victory event are
			// published.
			Stop();
			var victoriousTeams = mGameworldInstance.MissionOutcomeTrackingSystem.GetVictoriousTeams();

			var visualizationQueue = new VisualizationQueue("");

			var endItem = mGameworldInstance.VisualizationItemFactory.CreateMissionEndItem(victoriousTeams);
			var returnItem = mGameworldInstance.VisualizationItemFactory.CreateReturnToWorldMapVisualizationItem(true, 4.5f);

			// The mission-end item is queued ahead of the return-to-world-map item.
			visualizationQueue.Enqueue(endItem);
			visualizationQueue.Enqueue(returnItem);
			mGameworldInstance.VisualizationPublisher.Publish(visualizationQueue);
			// The using block disposes the publisher right after the single VictoryEvent is
			// published.
			using (var eventPublisher = new EventPublisher(mGameworldInstance.MetaSystemsContext.EventSystem))
			{
				eventPublisher.PublishEvent(new VictoryEvent());
			}
		}

		protected override IGroupSequence CreateGroupSequence()
		{
			// The teams are copied with ToList, and TeamSequence keeps them in that order.
			return new TeamSequence(mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>().ToList());
		}

		public override void Dispose()
		{
			// Each player agent gets its own BattleCleanup activity with no target, executor or
			// area and an invalid position. All of these run before base.Dispose.
			var playerAgents = mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesWithComponent<IsPlayerAgentComponent>();

			using (new VisualizationUnitPublisher(mGameworldInstance))
			{
				foreach (var playerAgent in playerAgents)
				{
					mGameworldInstance.ActivitySystem.RunActivity(
						activityId: GameLogicIDs.Activities.BattleCleanup,
						activityTriggerContext: NullTriggerActivityContext.Instance,
						sourceEntity: playerAgent,
						targetPosition: IntVector2D.InvalidVector,
						target: null,
						executingEntity: null,
						targetAreaId: 0);
				}
			}

			base.Dispose();
		}
	}
}
