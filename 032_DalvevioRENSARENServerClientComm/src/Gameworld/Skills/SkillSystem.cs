/*
 * Keeps each entity's skill loadout current by collecting skill ids from its inventory items, its
 * selected item, the grid cell it stands on and its start-skill components. It resolves those ids
 * against static game data, checks unlock conditions, applies override rules and writes the sorted
 * results into the entity's SkillLoadoutComponent. Spawn, inventory, selected-item and
 * skill-executed events recompute the affected loadout at once. SkillWasExecuted only queues the
 * source and targets in a shared set, which the start, continue and end turn callbacks drain. A
 * SkillLoadoutChangeEvent is published only when a recomputed set differs from the stored list.
 * Whether the simulation is a WorldMapSimulation decides which default-skill tag applies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Simulation;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills {
    public class SkillSystem : AnEventPublisher, ISkillSystem,
        IActivityListener, IEventSystemInterest, ITurnPhaseListener,
        IEventListener<InventoryChangedEvent>,
        IEventListener<EntitySpawnedEvent>,
        IEventListener<SkillWasExecutedEvent>,
        IEventListener<SelectedItemChangedEvent> {
        private readonly IGameworldInstance mGameworldInstance;

        /// <summary>
        /// Builds a fresh list on every access by querying the entity system for every entity with
        /// a position component, so callers get a snapshot rather than a live view.
        /// </summary>
        private List<KeyValuePair<Entity, IPositionComponent>> AvailableTargets =>
            mGameworldInstance.MetaSystemsContext.EntitySystem.GetEntitiesAndComponent<IPositionComponent>().ToList();

        /// <summary>
        /// Entities waiting for a deferred loadout refresh; being a set, an entity queued several
        /// times in one turn is recomputed once.
        /// </summary>
        private readonly HashSet<Entity> mUpdateableEntities = new HashSet<Entity>();

        public SkillSystem(IGameworldInstance gameworldInstance) {
            mGameworldInstance = gameworldInstance;
        }

        public void On(EntitySpawnedEvent eventData) {
            InitializeEntitySkills(eventData.Entity);
        }

        public void On(InventoryChangedEvent eventData) {
            UpdateSkillLoadout(eventData.Entity);
        }

        public void On(SelectedItemChangedEvent eventData) {
            UpdateSkillLoadout(eventData.Entity);
        }

        public void On(SkillWasExecutedEvent eventData) {
            if (eventData.Skill != null) {
                // The configuration hook runs before the loadout is recomputed below, so any state
                // it changes is visible to the unlock checks.
                eventData.Skill.SkillConfigurationSelection.AfterSkillExecution(eventData.Source, eventData.Skill);
            }

            // The source is refreshed even when the event carries no skill.
            UpdateSkillLoadout(eventData.Source);
        }

        /// <summary>
        /// Returns the available skill with the tag that has the highest DefaultSkillPriority; for
        /// example, priorities 2 and 5 give the 5 one. On ties the stable sort keeps
        /// AvailableSkills order (Order, then Id). Returns null for a null entity, a missing
        /// loadout or no match.
        /// </summary>
        public SkillDefinition GetSkillByTag(Entity entity, string tag) {
            if (entity == null) {
                return null;
            }

            if (!entity.TryGetComponent(out SkillLoadoutComponent loadoutComponent)) {
                return null;
            }

            return loadoutComponent
                .GetAvailableSkillsWithTag(tag)
                .OrderByDescending(s => s.DefaultSkillPriority)
                .FirstOrDefault();
        }

        /// <summary>
        /// Looks the id up directly in static data, independent of any entity's loadout; unknown
        /// ids give null.
        /// </summary>
        public SkillDefinition GetSkillById(int skillId) {
            if (mGameworldInstance.StaticData.GameData.Skills.TryGet(skillId, out var skillDefinition)) {
                return skillDefinition;
            }

            return null;
        }

        public ITriggerActivityContext GetSkillConfigurationActivityContext(int skillId, int skillConfiguration) {
            return mGameworldInstance.StaticData.GetSkillConfigurationActivityContext(skillId, skillConfiguration);
        }

        /// <summary>
        /// Only queues entities; their loadouts are recomputed at the next StartTurn, ContinueTurn
        /// or EndTurn callback.
        /// </summary>
        public void SkillWasExecuted(Entity source, IEnumerable<Entity> targets) {
            if (!mUpdateableEntities.Contains(source)) {
                mUpdateableEntities.Add(source);
            }

            if (targets != null) {
                foreach (var target in targets) {
                    if (!mUpdateableEntities.Contains(target)) {
                        mUpdateableEntities.Add(target);
                    }
                }
            }
        }

        public void UpdateSkillLoadout(Entity source) {
            // Dead, unconscious or despawned agents keep their previous loadout unchanged, and no
            // change event is published for them.
            if (source.IsAgentDead() ||
                source.IsAgentUnconscious() ||
                source.IsAgentDespawned()) {
                return;
            }

            CheckAvailableSkills(source);
        }

        /// <summary>
        /// Queued entities are left waiting until StartTurn.
        /// </summary>
        public void PrepareStartTurn(StartTurnEvent @event) { }

        public void StartTurn(StartTurnEvent @event) {
            UpdateSkillLoadouts();
        }

        public void ContinueTurn(ContinueTurnEvent @event) {
            UpdateSkillLoadouts();
        }

        public void EndTurn(EndTurnEvent @event) {
            UpdateSkillLoadouts();
        }

        /// <summary>
        /// A null skill counts as neither a position nor an area skill.
        /// </summary>
        public bool SkillIsPositionOrAoE(SkillDefinition skill) {
            return skill != null &&
                   (skill.Activity.IsAoEActivity() || skill.Activity.IsPositionActivity());
        }

        /// <summary>
        /// A skill with no unlock condition is always unlocked. Otherwise the condition is
        /// evaluated with the source as both source and target position, and with executingEntity
        /// standing for the granting item, or the source itself for non-item skills.
        /// </summary>
        public bool IsSkillUnlocked(SkillDefinition skillDefinition, Entity source, Entity executingEntity) {
            if (skillDefinition == null || source == null) {
                return false;
            }

            if (skillDefinition.UnlockCondition == null) {
                return true;
            }

            var parameters = new ActivityParameters {
                GameworldInstance = mGameworldInstance,
                EntitySystem = mGameworldInstance.MetaSystemsContext.EntitySystem,
                Source = source,
                TargetPosition = source.GetAgentGridPosition(),
                OriginalTargetPosition = source.GetAgentGridPosition(),
                ExecutingEntity = executingEntity
            };

            // The optional pre-calculation is applied to this same parameter object before the
            // condition is evaluated.
            parameters.PushBuilder(new CalculationResultQueueBuilder(source));
            skillDefinition.UnlockPreCalculation?.ApplyTo(parameters);

            return skillDefinition.UnlockCondition.IsFulfilledBy(parameters);
        }

        private void InitializeEntitySkills(Entity entity) {
            // Spawned entities without a loadout component are skipped; none is created for them.
            if (!entity.HasComponent<SkillLoadoutComponent>()) {
                return;
            }

            UpdateSkillLoadout(entity);
        }

        private void CheckAvailableSkills(Entity entity) {
            if (!entity.TryGetComponent(out SkillLoadoutComponent skillLoadout)) {
                return;
            }

            // AddSkills puts every resolved id into allSkills but only unlocked ones into
            // unlockedSkills, so before overrides the unlocked set is a subset of the full set.
            var unlockedSkills = new HashSet<SkillDefinition>();
            var allSkills = new HashSet<SkillDefinition>();

            if (entity.TryGetComponent(out SlotsComponent slotsComponent)) {
                CheckInventorySkills(slotsComponent, entity, unlockedSkills, allSkills);
            }

            if (entity.TryGetComponent(out CurrentSelectedItemComponent currentSelectedItemComponent)) {
                CheckEquippedSkills(currentSelectedItemComponent, entity, unlockedSkills, allSkills);
            }

            CheckGridSkills(entity, unlockedSkills, allSkills);
            CheckInitialSkills(entity, unlockedSkills, allSkills);
            // Each set is filtered against its own overrides. An override carried by a locked
            // skill can therefore remove skills from allSkills but not from unlockedSkills.
            DoSkillOverrides(unlockedSkills);
            DoSkillOverrides(allSkills);

            bool isWorldMap = mGameworldInstance.Simulation is WorldMapSimulation;

            // Two sets of distinct skills are equal exactly when their intersection is as large as
            // both. For example, stored {A,B} and new {A,C} intersect in 1, which is not 2, so the
            // loadout counts as changed. Pure reordering does not count.
            var unlockedSkillsComparisonCount =
                unlockedSkills.Intersect(skillLoadout.AvailableSkills).Count();
            var allSkillsComparisonCount =
                allSkills.Intersect(skillLoadout.AllSkillsAfterOverrides).Count();
            bool changed =
                unlockedSkillsComparisonCount != unlockedSkills.Count ||
                unlockedSkillsComparisonCount != skillLoadout.AvailableSkills.Count ||
                allSkillsComparisonCount != allSkills.Count ||
                allSkillsComparisonCount != skillLoadout.AllSkillsAfterOverrides.Count;

            // Both lists are rewritten even when unchanged, sorted by Order and then Id so the
            // ordering is deterministic.
            skillLoadout.AvailableSkills.Clear();
            skillLoadout.AvailableSkills.AddRange(
                unlockedSkills.OrderBy(s => s.Order).ThenBy(s => s.Id));

            skillLoadout.AllSkillsAfterOverrides.Clear();
            skillLoadout.AllSkillsAfterOverrides.AddRange(
                allSkills.OrderBy(s => s.Order).ThenBy(s => s.Id));

            // On the world map the default skill is reselected on every recompute. Elsewhere an
            // existing default is kept, and one is picked only when none is set.
            if (isWorldMap) {
                RefreshCurrentDefaultSkill(skillLoadout);
            } else if (skillLoadout.CurrentDefaultSkill == null) {
                RefreshCurrentDefaultSkill(skillLoadout);
            }

            // Publishing happens after the lists are rewritten, so listeners read the new loadout.
            if (changed) {
                Publish(new SkillLoadoutChangeEvent { Entity = entity });
            }
        }

        private void RefreshCurrentDefaultSkill(SkillLoadoutComponent skillLoadoutComponent) {
            // The default comes from all skills after overrides, locked ones included, and is the
            // first tagged skill in Order/Id sequence, or null if none has the tag.
            string defaultSkillTag = mGameworldInstance.Simulation is WorldMapSimulation
                ? "WorldMapDefaultSkill"
                : "BattleDefaultSkill";

            skillLoadoutComponent.CurrentDefaultSkill =
                skillLoadoutComponent.GetAllSkillsWithTag(defaultSkillTag).FirstOrDefault();
        }

        /// <summary>
        /// Unlike the private overload's callers, this always reselects the default skill, in any
        /// simulation. The loadout is recomputed first unless the agent is dead, unconscious or
        /// despawned; in that case the stored lists are used as they are.
        /// </summary>
        public void RefreshCurrentDefaultSkill(Entity entity) {
            if (!entity.TryGetComponent(out SkillLoadoutComponent loadoutComponent)) {
                return;
            }

            UpdateSkillLoadout(entity);
            RefreshCurrentDefaultSkill(loadoutComponent);
        }

        /// <summary>
        /// For each override tag, the highest-priority override wins. A skill carrying that tag is
        /// removed if it has no override, overrides a different tag, or overrides the same tag at
        /// lower priority. Example: X overrides "Attack" at priority 3, Y tagged Attack overrides
        /// it at 1, Z tagged Attack has none; Y and Z go, and X stays.
        /// </summary>
        private void DoSkillOverrides(HashSet<SkillDefinition> skills) {
            var overrides = skills
                .Where(skill => skill.Overrides != null)
                .GroupBy(skill => skill.Overrides.Tag, skill => skill.Overrides)
                .Select(overrideGroup => overrideGroup.OrderByDescending(@override => @override.Priority).First())
                .ToList();

            // Removals are collected and applied afterwards because a HashSet cannot be modified
            // while it is being enumerated; duplicate entries here are harmless.
            var toRemove = new List<SkillDefinition>();

            foreach (var skill in skills) {
                foreach (var @override in overrides) {
                    if (!skill.Tags.Contains(@override.Tag)) {
                        continue;
                    }

                    if (skill.Overrides != null) {
                        if (skill.Overrides.Tag != @override.Tag) {
                            toRemove.Add(skill);
                        } else if (skill.Overrides.Priority < @override.Priority) {
                            toRemove.Add(skill);
                        }
                    } else {
                        toRemove.Add(skill);
                    }
                }
            }

            skills.ExceptWith(toRemove);
        }

        /// <summary>
        /// Applies the same removal rule as DoSkillOverrides to a single skill, but uses the
        /// overrides found in the already-filtered AvailableSkills. Returns false when the entity
        /// has no loadout.
        /// </summary>
        public bool IsSkillOverriden(Entity entity, SkillDefinition skill) {
            if (!entity.TryGetComponent(out SkillLoadoutComponent loadoutComponent)) {
                return false;
            }

            var overrides = loadoutComponent.AvailableSkills
                .Where(s => s.Overrides != null)
                .GroupBy(s => s.Overrides.Tag, s => s.Overrides)
                .Select(overrideGroup => overrideGroup.OrderByDescending(@override => @override.Priority).First())
                .ToList();

            foreach (var @override in overrides) {
                if (!skill.Tags.Contains(@override.Tag)) {
                    continue;
                }

                if (skill.Overrides != null) {
                    if (skill.Overrides.Tag != @override.Tag) {
                        return true;
                    }

                    if (skill.Overrides.Priority >= @override.Priority) {
                        continue;
                    }

                    return true;
                }

                return true;
            }

            return false;
        }

        private void CheckInitialSkills(
            Entity entity,
            HashSet<SkillDefinition> unlockedSkills,
            HashSet<SkillDefinition> allSkills) {
            // Every StartSkillsComponent on the entity contributes its skills.
            foreach (var initialSkills in entity.GetComponents<StartSkillsComponent>()) {
                var list = initialSkills.Skills;
                AddSkills(list, entity, unlockedSkills, allSkills);
            }
        }

        private void CheckEquippedSkills(
            CurrentSelectedItemComponent inventory,
            Entity entity,
            HashSet<SkillDefinition> unlockedSkills,
            HashSet<SkillDefinition> allSkills) {
            // Skills from the selected item are unlock-checked with that item as the executing
            // entity.
            if (inventory.Entity != null &&
                inventory.Entity.TryGetComponent(out SelectedItemSkillComponent skillComponent)) {
                var list = skillComponent.Skills;
                AddSkills(list, entity, unlockedSkills, allSkills, inventory.Entity);
            }
        }

        private void CheckGridSkills(
            Entity entity,
            HashSet<SkillDefinition> unlockedSkills,
            HashSet<SkillDefinition> allSkills) {
            if (entity.TryGetComponent(out IPositionComponent positionComponent)) {
                // Grid skills are skipped when there is no runtime grid or the entity's position
                // lies off it.
                if (mGameworldInstance.RuntimeGrid != null &&
                    mGameworldInstance.RuntimeGrid.IsPositionOnGrid(positionComponent.GridPosition)) {
                    var list = mGameworldInstance.RuntimeGrid[positionComponent.GridPosition].InteractionSkills;
                    if (list.Count > 0) {
                        AddSkills(list, entity, unlockedSkills, allSkills);
                    }
                }
            }
        }

        private void CheckInventorySkills(
            SlotsComponent inventory,
            Entity entity,
            HashSet<SkillDefinition> unlockedSkills,
            HashSet<SkillDefinition> allSkills) {
            foreach (KeyValuePair<int, Slot> slot in inventory.Slots) {
                foreach (Entity item in slot.Value.Items) {
                    if (item.TryGetComponent(out InventorySkillComponent itemComponent)) {
                        // Skills tagged with neither default tag pass. A default-tagged skill
                        // passes only if it carries the current simulation's tag; for example, a
                        // skill tagged only BattleDefaultSkill is dropped on the world map.
                        bool isWorldMap = mGameworldInstance.Simulation is WorldMapSimulation;
                        var list = itemComponent.Skills.Where(s => {
                            // An id missing from static data is passed through rather than
                            // filtered out at this point. AddSkills logs missing ids.
                            if (!mGameworldInstance.StaticData.GameData.Skills.TryGet(s, out var skillDefinition)) {
                                return true;
                            }

                            if (!skillDefinition.Tags.Contains("BattleDefaultSkill") &&
                                !skillDefinition.Tags.Contains("WorldMapDefaultSkill")) {
                                return true;
                            }

                            string tag = isWorldMap
                                ? "WorldMapDefaultSkill"
                                : "BattleDefaultSkill";

                            return skillDefinition.Tags.Contains(tag);
                        }).Select(p => p).ToList();
                        
                        AddSkills(list, entity, unlockedSkills, allSkills, item);
                    }
                }
            }
        }

        private void AddSkills(
            List<int> skillIDs,
            Entity entity,
            HashSet<SkillDefinition> unlockedSkills,
            HashSet<SkillDefinition> allSkills,
            Entity executingEntity = null) {
            // Start and grid skills have no granting item, so the entity itself acts as executor.
            if (executingEntity == null) {
                executingEntity = entity;
            }

            foreach (var id in skillIDs) {
                if (mGameworldInstance.StaticData.GameData.Skills.TryGet(id, out var skillDefinition)) {
                    // Every resolved skill enters allSkills, locked or not. The sets collapse the
                    // same skill coming from several sources.
                    allSkills.Add(skillDefinition);
                    if (IsSkillUnlocked(skillDefinition, entity, executingEntity)) {
                        unlockedSkills.Add(skillDefinition);
                    }
                } else {
                    // Unknown ids are logged and skipped, so one bad id does not stop the rest of
                    // the list.
                    Logger.Default.Error($"Skill with Id {id} not found and couln't be added to {entity}!");
                }
            }
        }

        private void UpdateSkillLoadouts() {
            // The set is cleared only after the loop, because modifying it mid-enumeration would
            // throw.
            foreach (var entity in mUpdateableEntities) {
                UpdateSkillLoadout(entity);
            }

            mUpdateableEntities.Clear();
        }
    }
}
