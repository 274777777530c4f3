/*
 * Fires overwatch activities when other entities move, re-arms or drops overwatch at the start of
 * a group's simulation turn, and publishes visual updates when overwatch components are added or
 * removed. On each move, every entity holding OverwatchComponents that has a position and can act
 * tries each armed component's activity against the mover. A success disarms a permanent component
 * or removes a temporary one. At SimulationStartTurn, group members' permanent components are
 * re-armed and temporary ones removed. Removing an overwatch component publishes an update and,
 * unless the entity is incapacitated or in the stealth stance, tries the block activity.
 */
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using System;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Overwatch
{
    public class OverwatchSystem : IOverwatchSystem, IEventListener<MovingEvent>, IEventSystemInterest, IEventListener<TurnPhaseChangedEvent>, IEventListener<ComponentAddedEvent<OverwatchComponent>>, IEventListener<ComponentRemovedEvent>
    {
        /// <summary>
        /// Stance state id compared in On(ComponentRemovedEvent) to suppress the follow-up activity
        /// for that stance.
        /// </summary>
        private const int StealthStanceStateId = 1441994;
        /// <summary>
        /// Activity id tried at the entity's own grid position after an overwatch component is
        /// removed.
        /// </summary>
        private const int BlockActivityId = 67;

        private readonly EntitySystem mEntitySystem;
        private readonly IGameworldInstance mGameworldInstance;

        public OverwatchSystem(IGameworldInstance gameworldInstance)
        {
            mEntitySystem = gameworldInstance.MetaSystemsContext.EntitySystem;
            mGameworldInstance = gameworldInstance;
        }

        public void On(MovingEvent eventData)
        {
            // Every entity holding OverwatchComponents is checked against this one move, including
            // entities outside the mover's group.
            mEntitySystem.ExecuteForComponents<OverwatchComponent>((entity, components) => ExecuteOverwatchFor(eventData, entity, components));
        }

        /// <summary>
        /// Reacts only to the SimulationStartTurn phase. The orientation validation item is
        /// published for the whole group even when no member had overwatch.
        /// </summary>
        public void On(TurnPhaseChangedEvent eventData)
        {
            if (eventData.NewPhase != TurnPhase.SimulationStartTurn)
            {
                return;
            }

            foreach (Entity entity in eventData.Group)
            {
                // Copying to an array means that components removed inside ResetOverwatchFor do
                // not change the sequence being iterated.
                OverwatchComponent[] overwatchComponents = entity.GetComponents<OverwatchComponent>().ToArray();
                if (overwatchComponents.Any())
                {
                    ResetOverwatchFor(entity, overwatchComponents);
                }
            }
            mGameworldInstance.VisualizationPublisher.Publish(mGameworldInstance.VisualizationItemFactory.CreateValidateEntityOrientationVisualizationItem(eventData.Group.Members));
        }

        private void ExecuteOverwatchFor(MovingEvent eventData, Entity entity, OverwatchComponent[] overwatchComponents)
        {
            // The mover never triggers its own overwatch.
            if (eventData.Entity == entity || !CanExecuteOverwatch(entity, overwatchComponents))
            {
                return;
            }

            foreach (OverwatchComponent overwatchComponent in overwatchComponents)
            {
                if (!overwatchComponent.Armed)
                {
                    continue;
                }

                // Non-area overwatch reacts to any move. Area overwatch reacts only when the
                // mover's event position lies inside its area.
                if (overwatchComponent.IsAreaOverwatch == false || overwatchComponent.OverwatchArea.Contains(eventData.Position))
                {
                    // The overwatching entity executes the activity, targeting the mover and the
                    // mover's event position.
                    ActivityEvaluationResult result = mGameworldInstance.ActivitySystem.TryRunActivity(overwatchComponent.ActivityID, NullTriggerActivityContext.Instance, entity, eventData.Position, eventData.Entity, null, 0);
                    if (result.SkillWasSuccessful)
                    {
                        // A permanent component stays disarmed until the next SimulationStartTurn
                        // re-arms it; a temporary one is removed, which raises the
                        // ComponentRemovedEvent handling below.
                        SetOrRemove(entity, overwatchComponent, false);
                    }
                }
            }
        }

        private void ResetOverwatchFor(Entity entity, OverwatchComponent[] overwatchComponents)
        {
            foreach (OverwatchComponent overwatchComponent in overwatchComponents)
            {
                SetOrRemove(entity, overwatchComponent, true);
            }
        }

        /// <summary>
        /// Permanent components only toggle Armed; non-permanent ones are removed from the entity
        /// whatever value armed has.
        /// </summary>
        private void SetOrRemove(Entity entity, OverwatchComponent overwatchComponent, bool armed)
        {
            if (overwatchComponent.Permanent)
            {
                overwatchComponent.Armed = armed;
            }
            else
            {
                mEntitySystem.RemoveComponent(entity, overwatchComponent, true);
            }
        }

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, this reads: has a position, and either (alive,
        /// present and conscious) or has no health and consciousness states at all.
        /// </summary>
        private bool CanExecuteOverwatch(Entity entity, OverwatchComponent[] components)
        {
            return entity.HasComponent<IPositionComponent>()
                    && (!entity.IsAgentDeadOrDespawned() && !entity.IsAgentUnconscious() || !entity.HasHealthAndConsciousnessStates());
        }

        /// <summary>
        /// Each added component yields one update item under a fresh Guid.
        /// </summary>
        public void On(ComponentAddedEvent<OverwatchComponent> eventData)
        {
            IVisualizationItem visualizationOverwatchUpdateItem = mGameworldInstance.VisualizationItemFactory.CreateVisualOverwatchUpdateItem(eventData.Entity);
            mGameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.NewGuid(), visualizationOverwatchUpdateItem));
        }

        public void On(ComponentRemovedEvent eventData)
        {
            if (eventData.Component is OverwatchComponent)
            {
                // On removal, the update item is wrapped in an unnamed queue before publishing.
                VisualizationQueue vq = new VisualizationQueue("");
                vq.Add(mGameworldInstance.VisualizationItemFactory.CreateVisualOverwatchUpdateItem(eventData.Entity));
                mGameworldInstance.VisualizationPublisher.Publish(new VisualizationSkillEventArgs(Guid.NewGuid(), vq));

                // An entity without a StanceStateComponent counts as not in the stealth stance, so
                // the activity may still run.
                bool allButStealth = true;
                StanceStateComponent stanceStateComponent;
                if (eventData.Entity.TryGetComponent(out stanceStateComponent))
                {
                    allButStealth = stanceStateComponent.CurrentState.Id != StealthStanceStateId;
                }

                // Runs at the entity's current grid position, using TryRunActivity so a failed
                // evaluation does not stop the removal handling.
                if (!eventData.Entity.IsAgentDeadOrDespawnedOrUnconsciousOrInShock() && allButStealth)
                {
                    mGameworldInstance.ActivitySystem.TryRunActivity(
                        BlockActivityId,
                        new NullTriggerActivityContext(),
                        eventData.Entity,
                        eventData.Entity.GetAgentGridPosition());
                }
            }
        }
    }
}
