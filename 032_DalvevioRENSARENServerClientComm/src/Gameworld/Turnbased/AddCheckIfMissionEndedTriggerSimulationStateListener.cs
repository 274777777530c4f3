/*
 * Registers, when a simulation starts, the trigger that decides whether the mission has ended,
 * together with the victory conditions it evaluates. A VictoryObserverBuilder collects conditions
 * per team in two passes. The first gives every AI-controlled team a default condition. The second
 * adds the conditions each team defines in the level data. The built observer is then handed to a
 * CheckIfMissionEndedTrigger, along with the simulation and the gameworld's outcome-tracking and
 * visualization services. Stopping needs no cleanup.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.MissionEnd;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.GameLogic.Framework;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class AddCheckIfMissionEndedTriggerSimulationStateListener : ISimulationStateListener
    {
        /// <summary>
        /// Level data read on every start; it supplies both the team definitions and the per-team
        /// victory conditions.
        /// </summary>
        private readonly ILevelData mLevelData;

        public AddCheckIfMissionEndedTriggerSimulationStateListener(ILevelData levelData)
        {
            mLevelData = levelData;
        }

        public void OnStart(IGameworldInstance gameworldInstance, ISimulation simulation)
        {
            AddMissionEndTrigger(gameworldInstance, gameworldInstance.TriggerSystem, simulation);
        }

        public void OnStop(IEnumerable<int> victoriousPlayers)
        {
            //No additional action needed
        }

        private void AddMissionEndTrigger(IGameworldInstance gameworldInstance, ITriggerSystem triggerSystem, ISimulation simulation)
        {
            // Conditions must all be added to the builder before Build is called at the end of
            // this method.
            VictoryObserverBuilder victoryObserverBuilder = new VictoryObserverBuilder(gameworldInstance);

            AddAIOnlyVictoryConditions(gameworldInstance, victoryObserverBuilder);

            // Skips the per-team loop when no team sets either elimination flag or lists a status
            // value condition.
            if (mLevelData.VictoryConditions.Any(c => c.WinsWhenAllOpponentsAreEliminated || c.WinsWhenAllPlayerCharactersAreEliminated || c.GameworldStatusValueVictoryConditions.Any()))
            {
                foreach (TeamVictoryConditions teamVictoryConditions in mLevelData.VictoryConditions)
                {
                    foreach (ICondition<VictoryConditionParameters> condition in CreateConditions(teamVictoryConditions))
                    {
                        victoryObserverBuilder.WithVictoryCondition(teamVictoryConditions.TeamId, condition);
                    }
                }
            }

            // The trigger receives the built observer, so later changes to the builder do not
            // reach it.
            triggerSystem.AddTrigger(new CheckIfMissionEndedTrigger(simulation, victoryObserverBuilder.Build(), gameworldInstance.MissionOutcomeTrackingSystem, gameworldInstance.VisualizationItemFactory, gameworldInstance.VisualizationPublisher));
        }

        /// <summary>
        /// Only teams whose TeamInfoComponent entry is marked AI-controlled get the default
        /// condition; human teams get only what the level defines.
        /// </summary>
        private void AddAIOnlyVictoryConditions(IGameworldInstance gameworldInstance, VictoryObserverBuilder victoryObserverBuilder)
        {
            // Distinct keeps one default condition per AI team even when several definitions share
            // an ID. An AI team wins when all player controlled characters are eliminated.
            mLevelData.TeamDefinitions.Select(t => t.ID)
                .Distinct(new AotCompatibleComparer<int>())
                .Where(i => IsTeamAiControlled(gameworldInstance, i))
                .Apply(id => victoryObserverBuilder.WithVictoryCondition(id, new AllPlayerControlledCharactersEliminatedCondition()));
        }

        private bool IsTeamAiControlled(IGameworldInstance gameworldInstance, int teamId)
        {
            // Looks the team up by ID in the TeamInfoComponent held on the environment entity.
            return gameworldInstance.EnvironmentEntity.GetComponent<GameLogic.Components.TeamInfoComponent>()[teamId].IsAIControlled;
        }

        /// <summary>
        /// Yields lazily and in a fixed order: all other teams defeated, all player characters
        /// eliminated, then one condition per status value entry. A team with both flags set and
        /// two status value entries yields four conditions; a team with neither flag and no entries
        /// yields none.
        /// </summary>
        private static IEnumerable<ICondition<VictoryConditionParameters>> CreateConditions(TeamVictoryConditions teamVictoryConditions)
        {
            if (teamVictoryConditions.WinsWhenAllOpponentsAreEliminated)
            {
                yield return new AllOtherTeamsDefeatedCondition();
            }
            if (teamVictoryConditions.WinsWhenAllPlayerCharactersAreEliminated)
            {
                yield return new AllPlayerControlledCharactersEliminatedCondition();
            }

            foreach (GameworldStatusValueVictoryCondition gameworldStatusValueVictoryCondition in teamVictoryConditions.GameworldStatusValueVictoryConditions)
            {
                yield return new GameworldStatusValueCondition(gameworldStatusValueVictoryCondition.StatusValueId, gameworldStatusValueVictoryCondition.Threshold, gameworldStatusValueVictoryCondition.Comparer);
            }
        }
    }
}
