/*
 * Tracks whether a battle counts as pacified and publishes events when that changes or when the
 * map objective completes. All of its state lives on one environment entity, and the constructor
 * adds the battle objective state components to that entity. A health or consciousness state
 * change recalculates the flag. SetObjectiveCompleted marks the map objective, recalculates the
 * flag and then publishes the completion event. When the gameworld instance is created, an
 * objective that is already completed goes through SetObjectiveCompleted again.
 */
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public class BattleObjectivesSystem : AnEventPublisher, IBattleObjectivesSystem, 
        IEventListener<StateChangeEvent>,
        IEventListener<GameworldInstanceCreatedEvent>
    {
        /// <summary>
        /// Environment entity that holds the team info, the map objective and the battle objective
        /// state components; every query in this class reads from it.
        /// </summary>
        private readonly Entity mEnvironmentEntity;

        public BattleObjectivesSystem(
            Entity environmentEntity,
            BattleObjectiveStateComponent[] battleObjectiveStateComponents,
            EntitySystem entitySystem)
        {
            mEnvironmentEntity = environmentEntity;
            // Select is lazy, so each component is instantiated only as AddComponents enumerates
            // the sequence.
            var instantiatedComponents =
                battleObjectiveStateComponents.Select(c => c.InstantiateIfNecessary());
            entitySystem.AddComponents(mEnvironmentEntity, instantiatedComponents);
        }

        /// <summary>
        /// Starts false and changes only in UpdateIsBattlePacified, so a first calculation that
        /// also yields false publishes nothing.
        /// </summary>
        public bool IsBattlePacified { get; private set; }

        /// <summary>
        /// Determines whether the battle is pacified: the map objective (if present) is completed, not every
        /// player controller team is dead, despawned, unconscious or in shock, and no team hostile to a player
        /// controller team has a member that is still present and not pacified.
        /// </summary>
        private bool CalculateIsBattlePacified()
        {
            TeamInfoComponent teamInfoComponent;

            // Without team info the battle never counts as pacified.
            if (!mEnvironmentEntity.TryGetComponent(out teamInfoComponent))
            {
                return false;
            }

            // A missing map objective counts as completed, so a map without one is judged on its
            // teams alone.
            var objectiveCompleted = true;
            MapObjectiveComponent component;

            if (mEnvironmentEntity.TryGetComponent(out component))
            {
                objectiveCompleted = component.ObjectiveCompleted;
            }

            if (!objectiveCompleted)
            {
                return false;
            }

            var playerControllerTeams = teamInfoComponent.GetAllPlayerControllerTeams();
            // All returns true for an empty team list, so with no player controller teams the
            // battle is not pacified. For example, one player team whose two members are both
            // unconscious also makes this true.
            var allPlayerControllerTeamsContainPacifiedMembers = playerControllerTeams.All(team =>
                teamInfoComponent[team.ID].Members.All(entity => entity.IsAgentDeadOrDespawnedOrUnconsciousOrInShock()));

            if (allPlayerControllerTeamsContainPacifiedMembers)
            {
                return false;
            }

            // A hostile team shared by several player teams appears more than once here; Any stops
            // at the first match, so duplicates only repeat checks.
            var hostileTeamsFromPlayerControllerTeams = playerControllerTeams.SelectMany(team => teamInfoComponent.GetAllHostileTeamsFor(team.ID));

            var anyPlayerHostileTeamContainsNonDeadDespawnedNonPacifiedMembers =
                hostileTeamsFromPlayerControllerTeams.Any(
                    teamId => teamInfoComponent[teamId].Members.Any(
                        member => !member.IsAgentDeadOrDespawned() && !member.IsAgentPacified()));

            // Example: a single hostile team whose only remaining member is pacified makes the Any
            // above false, so the battle is pacified.
            return !anyPlayerHostileTeamContainsNonDeadDespawnedNonPacifiedMembers;

        }

        public void SetObjectiveCompleted()
        {
            MapObjectiveComponent component;

            if (mEnvironmentEntity.TryGetComponent(out component))
            {
                component.ObjectiveCompleted = true;
            }

            UpdateIsBattlePacified();
            // The completion event is published on every call, even when no map objective
            // component exists or the pacified flag did not change.
            Publish(new BattleObjectivesCompletedEvent());
        }

        private void UpdateIsBattlePacified()
        {
            var newIsBattlePacified = CalculateIsBattlePacified();
            // Publishing only on a change keeps repeated health or consciousness updates from
            // sending duplicate events.
            if (IsBattlePacified != newIsBattlePacified)
            {
                IsBattlePacified = newIsBattlePacified;
                Publish(new BattlePacifiedEvent(IsBattlePacified));
            }
        }

        public void On(StateChangeEvent eventData)
        {
            // Only health and consciousness state changes cause a recalculation; all other state
            // changes are ignored.
            if (eventData.Component is HealthStateComponent ||
                eventData.Component is ConsciousnessStateComponent)
            {
                UpdateIsBattlePacified();
            }
        }

        public void On(GameworldInstanceCreatedEvent eventData)
        {
            MapObjectiveComponent component;
            // An objective already marked completed when the instance is created goes through
            // SetObjectiveCompleted, so the flag is recalculated and the completion event is
            // published.
            if (mEnvironmentEntity.TryGetComponent(out component) && component.ObjectiveCompleted)
            {
                SetObjectiveCompleted();
            }
        }
    }
}
