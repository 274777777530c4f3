/*
 * Queues counter-attacks when an entity is shot at, and carries them out after each executed
 * simulation command. On a shot, the victim's retaliation chance is rolled once, and a passing
 * entry is queued unless the same victim-attacker pair is already waiting. At drain time each
 * entry is rechecked for enmity and a weapon and skill are chosen. The skill is then dry-run, with
 * action points granted when its costs fail and taken back if the run fails. Only a successful dry
 * run leads to the real activities. StrokeSystem uses the same drain-per-command queue for
 * entities that run a fixed activity on themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Math;
using BeingAttackedEvent = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat.BeingAttackedEvent;
using Dalvevio.Events;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Combat
{
    public class RetaliationSystem : IRetaliateSystem, IGameworldSystem
    {
        /// <summary>
        /// The status value that GrantCostsIfNecessary raises and RollbackCosts lowers.
        /// </summary>
        private const int ActionStatusValueId = 458754;

        private readonly IRandomNumberGenerator mRng;
        private readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Pending entries in arrival order; WorkQueue drains them.
        /// </summary>
        private List<RetaliationEntry> mRetaliationQueue = new List<RetaliationEntry>();

        public RetaliationSystem(IGameworldInstance instance, IRandomNumberGenerator rng)
        {
            mRng = rng;
            mGameworldInstance = instance;
        }

        public void On(BeingAttackedEvent eventData)
        {
            // Only shots trigger retaliation; other attacks return early.
            if (!eventData.BeingShotAt)
            {
                return;
            }

            var source = eventData.Source;
            var target = eventData.Target;
            var sourceComponent = target.GetComponent<RetaliateComponent>();

            // Roles swap here: the attacked target becomes the entry's retaliating Source, and the
            // attacker becomes its Target.
            var retaliationEntry = new RetaliationEntry(target, sourceComponent, source);
            if (DoesRetaliate(retaliationEntry))
            {
                TryAddToQueue(retaliationEntry);
            }
        }

        /// <summary>
        /// List.Contains uses RetaliationEntry.Equals, so a second shot between the same pair
        /// before the queue drains adds nothing.
        /// </summary>
        private void TryAddToQueue(RetaliationEntry retaliation)
        {
            if (!mRetaliationQueue.Contains(retaliation))
            {
                mRetaliationQueue.Add(retaliation);
            }
        }

        private bool DoesRetaliate(RetaliationEntry entry)
        {
            return entry.DoesRetaliate(mRng.GetRandomDouble()); 
        }

        /// <summary>
        /// Enmity is checked at drain time rather than at queue time; pairs that are not enemies
        /// are dropped without a result.
        /// </summary>
        private void TryRetaliate(RetaliationEntry entry)
        {
            if (entry == null)
            {
                return;
            }
            if (!entry.RelationshipApplies(AreEnemies))
            {
                return;
            }
            var result = RetaliationSkillSuccessfull(entry);
            entry.SetResult(result);
            if (!entry.WasSuccessfull)
            {
                return;
            }

            entry.Retaliate(mGameworldInstance.ActivitySystem);
        }

        /// <summary>
        /// Prefers the currently selected item when its default skill is one of the component's
        /// retaliation skills, with MustEquip false. Otherwise it searches the inventory.
        /// </summary>
        private ExecutingEntityResult FindWeapon(Entity entity, RetaliateComponent component)
        {
            var selectedItem = mGameworldInstance.MetaSystemsContext.EquipmentSystem.GetCurrentSelectedItem(entity);

            int skillId;
            if (DoesDefaultSkillMatch(selectedItem, component, out skillId))
            {
                return new ExecutingEntityResult
                {
                    Item = selectedItem,
                    SkillId = skillId,
                    MustEquip = false,
                };
            }

            return EvaluateInventoryItems(entity, component);
        }

        /// <summary>
        /// Scans the items of all slots and takes the first one whose default skill is allowed;
        /// that item must then be equipped. When there is no SlotsComponent or no match, the shared
        /// empty result with SkillId 0 is returned.
        /// </summary>
        private ExecutingEntityResult EvaluateInventoryItems(Entity entity, RetaliateComponent component)
        {
            SlotsComponent slots;
            if (entity.TryGetComponent(out slots))
            {
                int skillId;
                // The out skillId is overwritten for each item and not used afterwards; the skill
                // is read again for the found item.
                var foundItem = slots.Slots
                    .SelectMany(s => s.Value.Items)
                    .FirstOrDefault(p => DoesDefaultSkillMatch(p, component, out skillId));


                if (foundItem != null)
                {
                    return new ExecutingEntityResult
                    {
                        Item = foundItem,
                        SkillId = mGameworldInstance.MetaSystemsContext.InventorySystem.GetItemDefaultSkill(foundItem),
                        MustEquip = true,
                    };
                }
            }
            return ExecutingEntityResult.sEmpty;
        }

        /// <summary>
        /// Returns the item's default skill through skillId whether or not it is listed in
        /// RetaliationSkillIds.
        /// </summary>
        private bool DoesDefaultSkillMatch(Entity item, RetaliateComponent component, out int skillId)
        {
            skillId = mGameworldInstance.MetaSystemsContext.InventorySystem.GetItemDefaultSkill(item);
            return  component.RetaliationSkillIds.Contains(skillId); 
        }

        /// <summary>
        /// Outcome stored on the entry through SetResult. WasSuccessfull stays false unless the dry
        /// run succeeds.
        /// </summary>
        public class RetaliationEvaluationResult
        {
            public ExecutingEntityResult ExecutingEntityResult;
            public bool WasSuccessfull;
        }

        /// <summary>
        /// Every early return leaves WasSuccessfull false. The steps are: pick a weapon and skill,
        /// look up the skill definition, check costs and conditions, then dry-run the skill against
        /// the target's grid position.
        /// </summary>
        private RetaliationEvaluationResult RetaliationSkillSuccessfull(RetaliationEntry entry)
        {
            var source = entry.Source;
            var target = entry.Target;

            var result = new RetaliationEvaluationResult();

            result.ExecutingEntityResult = FindWeapon(source, entry.SourceComponent);
            var weapon = result.ExecutingEntityResult.Item;

            if (!result.ExecutingEntityResult.HasValidSkill())
            {
                return result;
            }

            var skillId = result.ExecutingEntityResult.SkillId;
            SkillDefinition skillDefinition;
            if (mGameworldInstance.StaticData.GameData.Skills.TryGet(skillId, out skillDefinition))
            {
                var evaluated = mGameworldInstance.ActivityDryRunner.EvaluateBaseCostsAndConditions(skillDefinition.Activity.Cost, skillDefinition.Activity.Condition, source, skillDefinition.Activity.Id, 0, null, weapon);
                if (evaluated.ConditionsFailed)
                {
                    return result;
                }
                // When some costs failed, action points are granted up front for the dry run. For
                // example, a cost of 2 standard actions adds 2 now and subtracts 2 again if the
                // dry run fails. On success the grant is kept.
                var rollbackCosts = GrantCostsIfNecessary(evaluated, source);
                var skillWasSuccessful = mGameworldInstance.ActivityDryRunner.DryRunActivity(skillDefinition.Activity.Id, new NullTriggerActivityContext(), source, target.GetAgentGridPosition(), target, weapon).SkillWasSuccessful;
                if (!skillWasSuccessful)
                {
                    RollbackCosts(source, rollbackCosts);
                }
                result.WasSuccessfull = skillWasSuccessful;
            }
            return result;
        }

        private void RollbackCosts(Entity entity, int costs)
        {
            mGameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(entity, ActionStatusValueId, -costs);
        }

        /// <summary>
        /// Grants the skill's StandardActions only when the evaluation reports failed costs. It
        /// returns the amount granted, or 0, which makes the later rollback a zero delta.
        /// </summary>
        private int GrantCostsIfNecessary(BaseCostsAndConditionsEvaluationResult result, Entity entity)
        {
            if (result.FailedCosts.Any())
            {
                var total = result.ActionCost.StandardActions;
                mGameworldInstance.MetaSystemsContext.StatusValueSystem.ApplyDelta(entity, ActionStatusValueId, total);
                return total;
            }
            return 0;
        }

        /// <summary>
        /// Reads TeamInfoComponent from the environment entity on every call.
        /// </summary>
        private bool AreEnemies(Entity source, Entity target)
        {
            var teamInfo = mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            return teamInfo.AreEnemies(source, target);
        }

        public void On(SimulationCommandExecutedEvent eventData)
        {
            WorkQueue();
        }

        /// <summary>
        /// Runs exactly as many iterations as there were entries at the start, removing the head
        /// each time. Entries appended during the loop wait for the next command.
        /// </summary>
        private void WorkQueue()
        {
            if (mRetaliationQueue.Any())
            {
                var queueLength = mRetaliationQueue.Count;
                for (var i = 0; i < queueLength; i++)
                {
                    var entry = mRetaliationQueue.First();
                    mRetaliationQueue.Remove(entry);
                    TryRetaliate(entry);
                }
            }
        }

        /// <summary>
        /// The chosen weapon and skill; a SkillId of 0 means nothing usable was found.
        /// </summary>
        public class ExecutingEntityResult
        {
            public Entity Item;
            public bool MustEquip;
            public int SkillId;
            public bool HasValidSkill()
            {
                return SkillId != 0;
            }

            /// <summary>
            /// A single shared instance returned when no item matches; its SkillId is 0.
            /// </summary>
            public static ExecutingEntityResult sEmpty = new ExecutingEntityResult();
        }
    }

    /// <summary>
    /// A deduplicated queue of entities. After each executed simulation command, every entity
    /// queued at that moment runs the stroke activity on itself at its own grid position.
    /// </summary>
    public class StrokeSystem : IGameworldSystem, IEventListener<SimulationCommandExecutedEvent>
    {
        private const int AnimateStrokeActivityId = 71;

        private readonly IActivitySystem mActivitySystem;
        private readonly List<Entity> mStrokes = new List<Entity>();

        public StrokeSystem(IActivitySystem activitySystem)
        {
            mActivitySystem = activitySystem;
        }

        public void On(SimulationCommandExecutedEvent eventData)
        {
            WorkQueue();
        }

        /// <summary>
        /// Uses the same head-removal loop as RetaliationSystem.WorkQueue, so additions made during
        /// the loop wait for the next command.
        /// </summary>
        private void WorkQueue()
        {
            if (mStrokes.Any())
            {
                var queueLength = mStrokes.Count;
                for (var i = 0; i < queueLength; i++)
                {
                    var entry = mStrokes.First();
                    mStrokes.Remove(entry);
                    TriggerStroke(entry);
                }
            }
        }

        private void TriggerStroke(Entity entity)
        {
            mActivitySystem.RunActivity(AnimateStrokeActivityId, new NullTriggerActivityContext(), entity, entity.GetAgentGridPosition(), entity);
        }

        /// <summary>
        /// An entity that is already waiting is not added twice.
        /// </summary>
        public void Add(Entity entity)
        {
            if (!mStrokes.Contains(entity))
            {
                mStrokes.Add(entity);
            }
        }
    }
}
