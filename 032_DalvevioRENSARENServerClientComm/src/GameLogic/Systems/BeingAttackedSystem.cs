/*
 * Reacts to attacks on entities by queuing berserk episodes and panic rolls, and resolves both
 * after each executed simulation command. An attacked berserker is queued only while armed.
 * Triggering disarms it, and it is rearmed when its group reaches SimulationStartTurn. An entity
 * that can panic and is not Enraged is queued for a roll. The roll can succeed only while its Rage
 * is at maximum, and then only by chance. Attacks also arm the call-reinforcements component. Both
 * queues are hash sets, so several hits within one command produce at most one reaction per
 * entity.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public class BeingAttackedSystem : IGameworldSystem,
        IEventListener<SimulationCommandExecutedEvent>,
        IEventListener<TurnPhaseChangedEvent>,
        IEventListener<BeingAttackedEvent>
    {
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly IActivitySystem mActivitySystem;
        /// <summary>
        /// Entities that get a panic roll after the current simulation command; the set keeps
        /// several attacks within one command to a single roll.
        /// </summary>
        private readonly HashSet<Entity> mPanicRollQueue = new HashSet<Entity>();
        /// <summary>
        /// Entities whose berserk episode fires after the current command, deduplicated the same
        /// way as the panic queue.
        /// </summary>
        private readonly HashSet<Entity> mBerserkQueue = new HashSet<Entity>();

        public BeingAttackedSystem(GameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
        {
            mActivitySystem = gameworldInstance.ActivitySystem;
            mRandomNumberGenerator = randomNumberGenerator;
        }

        public void On(BeingAttackedEvent eventData)
        {
            BerserkerComponent berserkerComponent;

            // Only an armed berserker is queued, so it can fire at most once between two starts of
            // its group's turn.
            if (eventData.Target.TryGetComponent(out berserkerComponent) && berserkerComponent.Armed)
            {
                mBerserkQueue.Add(eventData.Target);
            }

            // Enraged entities never get a panic roll.
            if (eventData.Target.HasComponent<CanPanicComponent>() && !eventData.Target.HasStatusEffect(GameLogicIDs.StatusEffects.Enraged))
            {
                mPanicRollQueue.Add(eventData.Target);
            }

            CallReinforcementsWhenUnderFireComponent callReinforcementsWhenUnderFireComponent;

            if (eventData.Target.TryGetComponent(out callReinforcementsWhenUnderFireComponent))
            {
                // The component is armed here and is never reset by this class.
                callReinforcementsWhenUnderFireComponent.Armed = true;
            }
        }

        public void On(SimulationCommandExecutedEvent eventData)
        {
            // For the same command, berserk episodes run before panic rolls.
            TriggerQueuedBerserkers();
            CheckQueuedEntitiesForPanic();
        }

        public void On(TurnPhaseChangedEvent eventData)
        {
            if (eventData.NewPhase != TurnPhase.SimulationStartTurn)
            {
                return;
            }

            // Rearms every berserker in the group whose turn is starting.
            foreach (Entity member in eventData.Group)
            {
                BerserkerComponent berserkerComponent;

                if (member.TryGetComponent(out berserkerComponent))
                {
                    berserkerComponent.Armed = true;
                }
            }
        }

        private void CheckQueuedEntitiesForPanic()
        {
            // Entities that died, despawned, fell unconscious or went into shock after being
            // queued get no roll, but they are still removed by the Clear below.
            foreach (Entity entity in mPanicRollQueue.Where(p => !p.IsAgentDeadOrDespawnedOrUnconsciousOrInShock()))
            {
                if (DoesPanic(entity))
                {
                    mActivitySystem.RunActivity(GameLogicIDs.Activities.TriggerPanicEpisode,
                        NullTriggerActivityContext.Instance, entity, entity.GetAgentGridPosition(), null,
                        entity);
                }
            }

            mPanicRollQueue.Clear();
        }

        private bool DoesPanic(Entity entity)
        {
            var statusValueContainer = entity.GetComponent<StatusValueContainer>();
            var statusValue = statusValueContainer.GetById(GameLogicIDs.AgentStatusValues.Rage);
            // Panic is possible only while Rage is at its maximum.
            var isPanicState = statusValue.IsAtMaximum;

            if (isPanicState)
            {
                var panicChance = entity.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.PanicChance, 0f);
                var random = mRandomNumberGenerator.GetRandomDouble();

                // Example: a PanicChance of 0.25 with a draw of 0.1 panics, and a draw of 0.3 does
                // not. A missing PanicChance defaults to 0, so no draw of 0 or above causes panic.
                return random < panicChance;
            }

            return false;
        }

        private void TriggerQueuedBerserkers()
        {
            foreach (Entity entity in mBerserkQueue)
            {
                // Disarming before the activity runs stops further attacks from queuing the same
                // entity again until its next turn start.
                entity.GetComponent<BerserkerComponent>().Armed = false;
                mActivitySystem.RunActivity(GameLogicIDs.Activities.TriggerBerserkEpisode, NullTriggerActivityContext.Instance,
                    entity, entity.GetAgentGridPosition(), null, entity);
            }

            mBerserkQueue.Clear();
        }

        /// <summary>
        /// Queues a panic roll under the same rule an attack uses, but without the berserk and
        /// reinforcement handling; the roll happens after the next simulation command.
        /// </summary>
        public void QueuePanicRoll(Entity target)
        {
            if (target.HasComponent<CanPanicComponent>() && !target.HasStatusEffect(GameLogicIDs.StatusEffects.Enraged))
            {
                mPanicRollQueue.Add(target);
            }
        }
    }
}
