/*
 * Restores the action budget of the player's mercenaries when a human-controlled group prepares to
 * start its turn. It finds the first team that is not AI-controlled and sets each member's status
 * values. Movement actions become 1, resting actions become 0 and standard actions go to their
 * maximum. The other turn phase callbacks do nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class MercenariesRestingActionSystem : IMercenariesRestingActionSystem, ITurnPhaseListener, IGameworldSystem
    {
        private readonly EntitySystem mEntitySystem;
        private readonly IStatusValueSystem mStatusValueSystem;

        public MercenariesRestingActionSystem(EntitySystem entitySystem, IStatusValueSystem statusValueSystem)
        {
            mEntitySystem = entitySystem;
            mStatusValueSystem = statusValueSystem;
        }

        public void PrepareStartTurn(StartTurnEvent @event)
        {
            // AI-controlled groups keep whatever action values they already have.
            if (@event.Group.IsAIControlled)
            {
                return;
            }

            // Members come from the first non-AI team found, not from the event's group.
            foreach (Entity entity in GetMercenaries())
            {
                mStatusValueSystem.SetModifiedValue(entity, GameLogicIDs.AgentStatusValues.MovementActions, 1f);
                mStatusValueSystem.SetModifiedValue(entity, GameLogicIDs.AgentStatusValues.RestingActions, 0);
                // Standard actions are filled to the status value's maximum rather than set to a
                // fixed number.
                mStatusValueSystem.SetToMaximum(entity, GameLogicIDs.AgentStatusValues.StandardActions);
            }
        }

        public void StartTurn(StartTurnEvent @event)
        {
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
        }

        public void EndTurn(EndTurnEvent @event)
        {
        }

        private HashSet<Entity> GetMercenaries()
        {
            // When no team matches, FirstOrDefault yields a default pair whose Value is null,
            // which the check below turns into an empty set.
            TeamComponent teamComponent = mEntitySystem.GetEntitiesAndComponent<TeamComponent>()
                .FirstOrDefault(kvp => !kvp.Value.Team.IsAIControlled)
                .Value;
            if (teamComponent == null)
            {
                return new HashSet<Entity>();
            }
            return teamComponent.Team.Members;
        }
    }
}
