/*
 * Manages three action pools per entity: standard, movement and resting. Each pool is stored as a
 * status value in IStatusValueSystem. PrepareStartTurn refills all three to their maximum for
 * every entity in the starting group, then publishes ActionsRefilledEvent. ConsumeActions deducts
 * a computed cost, ConsumeAllActions zeroes the pools, and IsActionAvailable checks whether the
 * entity can afford a cost. The other turn-phase callbacks do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Costs;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased
{
    public class ActionSystem : AnEventPublisher, IActionSystem, ITurnPhaseListener, IEventSystemInterest
    {
        /// <summary>
        /// Status-value identifiers for the three pools; each status call in this class passes one
        /// of them.
        /// </summary>
        private const int ActionsStandardStatusId = 458754;
        private const int ActionsMovementStatusId = 458755;
        private const int ActionsRestingStatusId = 458756;

        private readonly EntitySystem mEntitySystem;
        private readonly IStatusValueSystem mStatusValueSystem;

        public ActionSystem(EntitySystem entitySystem, IStatusValueSystem statusValueSystem)
        {
            mEntitySystem = entitySystem;
            mStatusValueSystem = statusValueSystem;
        }

        /// <summary>
        /// Returns one modification per pool, in the order standard, movement, resting.
        /// </summary>
        public List<StatusValueModification> ConsumeAllActions(Entity entity)
        {
            var statusValues = new List<StatusValueModification>
                                  {
                                      mStatusValueSystem.SetModifiedValue(entity, ActionsStandardStatusId, 0),
                                      mStatusValueSystem.SetModifiedValue(entity, ActionsMovementStatusId, 0),
                                      mStatusValueSystem.SetModifiedValue( entity, ActionsRestingStatusId, 0)
                                  };

            // The 0.0001 tolerance absorbs float rounding when comparing OriginalDelta with Delta.
            // A mismatch only logs, and the list is still returned.
            if (statusValues.Any(s => Math.Abs(s.OriginalDelta - s.Delta) > 0.0001f))
            {
                Logger.Debug.Warning("Tried to subtract more actions than availabe");
            }

            return statusValues;
        }

        /// <summary>
        /// The amounts deducted come from ActionCost.CreateForCosts with the entity system and
        /// entity, not directly from neededActions, whereas IsActionAvailable builds its cost from
        /// the raw needed values. Each amount is negated, so a cost of 1 standard action applies a
        /// delta of -1 to the standard pool.
        /// </summary>
        public List<StatusValueModification> ConsumeActions(Entity entity, NeededActions neededActions)
        {
            var actionCost = ActionCost.CreateForCosts(mEntitySystem, entity, neededActions.StandardActions, neededActions.MovementActions,
                                                       neededActions.RestingActions);

            var statusValues = new List<StatusValueModification>
                                  {
                                      mStatusValueSystem.ApplyDelta(entity, ActionsStandardStatusId,
                                                                    -actionCost.StandardActions),
                                      mStatusValueSystem.ApplyDelta(entity, ActionsMovementStatusId,
                                                                    -actionCost.MovementActions),
                                      mStatusValueSystem.ApplyDelta(entity, ActionsRestingStatusId,
                                                                    -actionCost.RestingActions)
                                  };

            // Nothing is rolled back when a mismatch is found; the modifications already applied
            // stay and are returned.
            if (statusValues.Any(s => Math.Abs(s.OriginalDelta - s.Delta) > 0.0001f))
            {
                Logger.Debug.Warning("Tried to subtract more actions than availabe");
            }
                                  
            return statusValues;

        }

        /// <summary>
        /// A dead or despawned entity returns false before any parameters are built. Otherwise the
        /// raw cost is checked with ActionCost.CanBeAffordedBy against parameters built for the
        /// entity.
        /// </summary>
        public bool IsActionAvailable(Entity entity, NeededActions neededActions)
        {
            if (entity.IsAgentDeadOrDespawned())
            {
                return false;
            }

            var activityParameters = PrepareActivityParametersForActionCost(entity);

            var neededCost = GetCostForAction(neededActions);
            return neededCost.CanBeAffordedBy(activityParameters);
        }

        /// <summary>
        /// All entities are refilled before the single event is published for the whole group, so
        /// listeners see full pools.
        /// </summary>
        public void PrepareStartTurn(StartTurnEvent @event)
        {
            foreach (var entity in @event.Group)
            {
                mStatusValueSystem.SetToMaximum(entity, ActionsStandardStatusId);
                mStatusValueSystem.SetToMaximum(entity, ActionsMovementStatusId);
                mStatusValueSystem.SetToMaximum(entity, ActionsRestingStatusId);
            }

            Publish(new ActionsRefilledEvent {Group = @event.Group});
        }

        /// <summary>
        /// No pool changes happen at turn start; refilling is done in PrepareStartTurn.
        /// </summary>
        public void StartTurn(StartTurnEvent @event)
        {
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
        }

        public void EndTurn(EndTurnEvent @event)
        {
        }

        /// <summary>
        /// Uses the entity as source, a calculation queue bound to that entity, and this system's
        /// entity system.
        /// </summary>
        private ActivityParameters PrepareActivityParametersForActionCost(Entity entity)
        {
            return new ActivityParametersBuilder()
                .WithSource(entity)
                .WithCalculationResultBuilder(new CalculationResultQueueBuilder(entity))
                .WithEntitySystem(mEntitySystem)
                .Build();

        }

        /// <summary>
        /// Copies the three counts as they are, without the entity-dependent handling used in
        /// ConsumeActions.
        /// </summary>
        private static ActionCost GetCostForAction(NeededActions neededActions)
        {
            return new ActionCost
                       {
                           MovementActions = neededActions.MovementActions,
                           StandardActions = neededActions.StandardActions,
                           RestingActions = neededActions.RestingActions
                       };
        }
    }
}
