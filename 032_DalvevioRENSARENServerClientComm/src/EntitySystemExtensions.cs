/*
 * Answers common questions about entities by probing their components: whether a component is
 * present, which state a state component is in, status values, team and faction relationships, and
 * grid occupation. Many queries return false, null, an empty string or a sentinel vector when the
 * needed component is absent, but GetNearestPositionTo and CheckStatusValueThreshold throw
 * instead. The combined agent checks chain the single-state checks with short-circuiting ||. Team
 * helpers are layered RelationshipTo → HasTeamRelationshipTo → AreEnemies/AreAllies, and faction
 * helpers go through GetFaction and IsFactionRelationTo. The only shared state is one static
 * default cost evaluator, and only GetOrCreateComponent and CleanBattleMapComponents change
 * entities, through the EntitySystem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Inventory;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Factions;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons
{
    /// <summary>
    /// Contains common extensions for things you may want to check on entities.
    /// </summary>
    public static class EntitySystemExtensions
    {
        /// <summary>
        /// A single evaluator instance shared by every entity that has no IActionCostEvaluator
        /// component and whose caller passes no default to GetActionCostEvaluator.
        /// </summary>
        static readonly ActionPointEvaluator sDefaultActionCostEvaluator = new ActionPointEvaluator();

        public static bool HasRemainingStandardActions(this Entity entity)
        {
            // All three conditions must hold: a container exists, it holds the StandardActions
            // entry, and that entry's value is positive; a value of 0 means none remain.
            return entity.TryGetComponent<StatusValueContainer>(out var container) && container.DoesContain(GameLogicIDs.AgentStatusValues.StandardActions) && container[GameLogicIDs.AgentStatusValues.StandardActions].Value > 0;
        }

        public static bool IsAgentFallen(this Entity entity)
        {
            // The null check on CurrentState keeps an entity whose stance has not been set from
            // throwing; it simply counts as not fallen.
            return entity.TryGetComponent<StanceStateComponent>(out var component) && component.CurrentState != null && component.CurrentState.Id == GameLogicIDs.States.StanceFallen;
        }

        public static bool IsAgentProne(this Entity entity)
        {
            return entity.TryGetComponent<StanceStateComponent>(out var component) && component.CurrentState != null && component.CurrentState.Id == GameLogicIDs.States.StanceProne;
        }

        public static bool HasRemainingMovementActions(this Entity entity)
        {
            // Same three-step check as HasRemainingStandardActions, applied to the MovementActions
            // entry.
            return entity.TryGetComponent<StatusValueContainer>(out var container) && container.DoesContain(GameLogicIDs.AgentStatusValues.MovementActions) && container[GameLogicIDs.AgentStatusValues.MovementActions].Value > 0;
        }

        public static string GetGraphNodeId(this Entity entity)
        {
            // A node-graph position takes precedence, so an entity that has both components
            // reports the node it stands on rather than its own GraphNodeComponent id.
            if (entity.TryGetComponent<NodeGraphPositionComponent>(out var nodeGraphPositionComponent))
            {
                return nodeGraphPositionComponent.NodeId;
            }
            if (entity.TryGetComponent<GraphNodeComponent>(out var graphNodeComponent))
            {
                return graphNodeComponent.Id;
            }

            return string.Empty;
        }

        public static IntVector2D GetAgentViewDirection(this Entity entity)
        {
            if (entity.TryGetComponent<IPositionComponent>(out var positionComponent))
            {
                return positionComponent.ViewDirection;
            }

            // Zero is returned here, whereas GetAgentGridPosition falls back to InvalidVector, so
            // callers must test the two results differently.
            return IntVector2D.Zero;
        }

        public static IntVector2D GetAgentGridPosition(this Entity entity)
        {
            if (entity.TryGetComponent<IPositionComponent>(out var positionComponent))
            {
                return positionComponent.GridPosition;
            }

            return IntVector2D.InvalidVector;
        }

        public static TargetHitAreaComponent GetTargetHitAreaComponent(this Entity entity, int targetHitAreaId)
        {
            // Returns null both when the entity has no hit-area components and when none match the
            // requested id.
            if (!entity.HasComponent<TargetHitAreaComponent>())
                return null;

            var targetHitAreas = entity.GetComponents<TargetHitAreaComponent>();

            // if the target hit area is 0 then the component we are looking for is the one with IsDefaultHitArea set
            if (targetHitAreaId == 0)
                return targetHitAreas.FirstOrDefault(p => p.IsDefaultHitArea);

            // If several components share the id, the first one in GetComponents order wins.
            return targetHitAreas.FirstOrDefault(p => p.Id == targetHitAreaId);
        }

        public static IntVector2D GetNearestPositionTo(this Entity entity, IntVector2D targetPosition)
        {
            // Without a position component this is InvalidVector, and the occupation offsets are
            // then added to that sentinel.
            IntVector2D agentGridPosition = GetAgentGridPosition(entity);

            // Only blocking occupations are candidates. Each relative offset is turned into an
            // absolute tile and ranked by squared distance to the target. Example: grid position
            // (5,5) with blocking offsets (0,0) and (1,0), target (9,5): the tiles (5,5) and (6,5)
            // score 16 and 9, so (6,5) is returned. First() throws if there is no
            // TileOccupationComponent entry that blocks.
            return entity.GetComponent<TileOccupationComponent>().Occupations.Where(p => p.BlocksPosition).Select(p => (IntVector2D) p.RelativePosition + agentGridPosition).OrderByAotCompatible(pos => pos.DistanceToSquared(targetPosition)).First();
        }

        public static bool IsSameTeamAs(this Entity me, Entity other)
        {
            if (other == null)
                return false;

            // Membership is looked up in me's team only; other needs no TeamComponent. An entity
            // with no team is on nobody's team.
            return me.TryGetComponent<TeamComponent>(out var teamComponent) && teamComponent.Team.Members.Contains(other);
        }

        /// <summary>
        /// Only DetectionComponent near-visibility counts here; IsInFieldOfViewOrDetectionOf also
        /// checks field of view.
        /// </summary>
        public static bool IsSeenByTeamOf(this Entity target, Entity teamEntity, bool ignoreMyself = false)
        {
            if (!teamEntity.TryGetComponent<TeamComponent>(out var teamComponent))
                return false;

            foreach (var entity in teamComponent.Team.Members)
            {
                // With ignoreMyself set, teamEntity's own detection is skipped, so the result
                // reflects only its teammates.
                if (ignoreMyself && entity == teamEntity)
                    continue;

                // Members without a DetectionComponent are passed over instead of causing an early
                // false.
                var detectionComponent = entity.GetComponent<DetectionComponent>();
                if (detectionComponent != null && detectionComponent.VisibleAgentsNear.Contains(target))
                    return true;
            }

            return false;
        }

        public static Relationship RelationshipTo(
            this TeamInfoComponent teamInfo,
            Entity me,
            Entity other)
        {
            // Both lookups happen before the null checks below, so me and other must be non-null
            // even though missing components are tolerated.
            var teamComponent = me.GetComponent<TeamComponent>();
            var otherTeamComponent = other.GetComponent<TeamComponent>();

            if (teamInfo == null || teamComponent == null || otherTeamComponent == null)
            {
                // Null means the relationship is unknown, because teamInfo or one side's team is
                // missing.
                return null;
            }

            // The relationship is resolved by team IDs, not by the entities themselves.
            return teamInfo.GetRelationship(teamComponent.Team.ID, otherTeamComponent.Team.ID);
        }

        public static bool HasTeamRelationshipTo(
            this TeamInfoComponent teamInfoComponent,
            Entity me,
            Entity other,
            Relationship relationship)
        {
            // Compared with ==, so a null result from RelationshipTo is only equal to a null
            // relationship argument.
            return teamInfoComponent.RelationshipTo(me, other) == relationship;
        }

        public static bool AreEnemies(
            this TeamInfoComponent teamInfoComponent,
            Entity me,
            Entity other)
        {
            return teamInfoComponent.HasTeamRelationshipTo(me, other, Relationship.EnemyRelationship);
        }

        public static bool AreAllies(
            this TeamInfoComponent teamInfoComponent,
            Entity me,
            Entity other)
        {
            return teamInfoComponent.HasTeamRelationshipTo(me, other, Relationship.AllyRelationship);
        }

        public static Faction GetFaction(this Entity me)
        {
            // Null means the entity belongs to no faction; IsFactionRelationTo treats that as "no
            // relation of any kind".
            if (me.TryGetComponent(out FactionMemberComponent factionMemberComponent))
            {
                return factionMemberComponent.Faction;
            }

            return null;
        }

        public static bool IsFactionEnemyTo(this Entity me, Entity other)
        {
            return me.IsFactionRelationTo(other, FactionRelationship.Enemy);
        }

        public static bool IsFactionNeutralTo(this Entity me, Entity other)
        {
            return me.IsFactionRelationTo(other, FactionRelationship.Neutral);
        }

        public static bool IsFactionAllyTo(this Entity me, Entity other)
        {
            return me.IsFactionRelationTo(other, FactionRelationship.Ally);
        }

        public static bool IsFactionRelationTo(
            this Entity me,
            Entity other,
            FactionRelationship factionRelationship)
        {
            // The result is always false when me has no faction, whatever kind of relationship is
            // asked about.
            var myFaction = me.GetFaction();
            if (myFaction != null)
            {
                // other's faction may be null here and is passed to GetRelationshipTo as it is.
                var otherFaction = other.GetFaction();
                var relationship = myFaction.GetRelationshipTo(otherFaction);
                return relationship == factionRelationship;
            }

            return false;
        }

        public static bool IsInteractiveObject(this Entity me)
        {
            return me.HasComponent<InteractiveObjectStateComponent>();
        }

        public static bool IsInventoryItem(this Entity me)
        {
            return me.HasComponent<ItemInfoComponent>();
        }

        public static bool IsInventoryItemOfType(this Entity me, InventoryItemType type)
        {
            // Both conditions are needed: an entity without the type component never matches,
            // whatever type is asked for.
            return me.TryGetComponent(out InventoryItemTypeComponent inventoryItemTypeComponent) &&
                   inventoryItemTypeComponent.Type == type;
        }

        public static bool IsAgentDeadOrDespawned(this Entity entity)
        {
            // The combined checks below short-circuit in the order written, so later state lookups
            // run only when the earlier ones are false.
            return entity.IsAgentDead() || entity.IsAgentDespawned();
        }

        public static bool IsAgentDeadOrDespawnedOrInShock(this Entity entity)
        {
            return entity.IsAgentDead() || entity.IsAgentDespawned() || entity.IsAgentInShock();
        }

        public static bool IsAgentDeadOrDespawnedOrUnconscious(this Entity entity)
        {
            return entity.IsAgentDead() || entity.IsAgentDespawned() || entity.IsAgentUnconscious();
        }

        public static bool IsAgentDeadOrDespawnedOrUnconsciousOrInShock(this Entity entity)
        {
            return entity.IsAgentDead() || entity.IsAgentDespawned() || entity.IsAgentUnconscious() ||
                   entity.IsAgentInShock();
        }

        public static bool IsAgentDespawned(this Entity entity)
        {
            // Counts as despawned when the position or tile occupation is missing, unless a
            // node-graph position exists. Example: a world-map entity with a
            // NodeGraphPositionComponent but no IPositionComponent is not despawned, while a
            // battle-map entity stripped by CleanBattleMapComponents is.
            return (!entity.HasComponent<IPositionComponent>() ||
                    !entity.HasComponent<TileOccupationComponent>()) &&
                   !entity.HasComponent<NodeGraphPositionComponent>();
        }

        public static string GetName(this Entity entity)
        {
            if (entity.TryGetComponent<NameComponent>(out var component))
            {
                return component.Name;
            }

            return string.Empty;
        }

        public static bool IsAuthority(this Entity entity)
        {
            // True only when the entity's team is flagged as map authority; entities without a
            // team never are.
            return entity.TryGetComponent<TeamComponent>(out var teamComponent) && teamComponent.Team.IsMapAuthority;
        }

        public static bool IsAgentDead(this Entity entity)
        {
            // Dead is read from the health state machine, while unconscious is read from the
            // separate consciousness state component.
            return entity.TryGetComponent<HealthStateComponent>(out var component) && component.CurrentState != null && component.CurrentState.Id == GameLogicIDs.States.Dead;
        }

        public static bool IsAgentInShock(this Entity entity)
        {
            return entity.TryGetComponent<HealthStateComponent>(out var component) && component.CurrentState != null &&
                   component.CurrentState.Id == GameLogicIDs.States.Shock;
        }

        public static bool IsAgentPacified(this Entity entity)
        {
            return entity.TryGetComponent<AwarenessStateComponent>(out var component) && component.CurrentState != null &&
                   component.CurrentState.Id == GameLogicIDs.States.AwarenessPacified;
        }

        public static bool IsAgentPanic(this Entity entity)
        {
            // Panic is read from the visual state component, not from the awareness state that
            // IsAgentPacified uses.
            return entity.TryGetComponent<VisualStateComponent>(out var component) && component.CurrentState != null &&
                   component.CurrentState.Id == GameLogicIDs.States.VisualStatePanic;
        }

        public static bool IsAgentDeadOrInShock(this Entity entity)
        {
            return entity.IsAgentDead() || entity.IsAgentInShock();
        }

        public static bool IsAgentDeadOrUnconscious(this Entity entity)
        {
            return entity.IsAgentDead() || entity.IsAgentUnconscious();
        }

        public static bool AgentJustDied(this Entity entity)
        {
            // Depends on a JustDiedComponent being present, independent of the health state
            // checked by IsAgentDead.
            return entity.HasComponent<JustDiedComponent>();
        }

        public static bool IsAgentBlissed(this Entity entity)
        {
            const int BlissedId = 131079;
            // Any StatusEffectComponent whose Id equals the constant counts. This is equivalent to
            // HasStatusEffect with that id.
            return entity.GetComponents<StatusEffectComponent>().FirstOrDefault(a => a.Id == BlissedId) != null;
        }

        public static bool IsAgentUnconscious(this Entity entity)
        {
            return entity.TryGetComponent<ConsciousnessStateComponent>(out var consciousnessStateComponent) &&
                   consciousnessStateComponent.CurrentState != null &&
                   consciousnessStateComponent.CurrentState.Id == GameLogicIDs.States.Unconscious;
        }

        public static bool IsAIControlled(this Entity entity)
        {
            return entity.TryGetComponent<ControlComponent>(out var control) && control.IsAIControlled;
        }

        public static bool IsPlayerAgent(this Entity entity)
        {
            return entity.HasComponent<IsPlayerAgentComponent>();
        }

        public static bool HasHealthAndConsciousnessStates(this Entity entity)
        {
            // This and the checks that follow return false for a null entity instead of throwing,
            // unlike the extension methods above.
            if (entity == null)
            {
                return false;
            }

            return entity.HasComponent<ConsciousnessStateComponent>() &&
                   entity.HasComponent<HealthStateComponent>();
        }

        public static bool IsSpawned(this Entity entity)
        {
            if (entity == null)
            {
                return false;
            }

            // Spawned here means only that a position component exists; IsAgentDespawned applies a
            // different, wider test.
            return entity.HasComponent<IPositionComponent>();
        }

        public static bool IsWorldMapAgent(this Entity entity)
        {
            if (entity == null)
            {
                return false;
            }

            return entity.HasComponent<WorldMapAgentComponent>();
        }

        public static bool IsWorldMapNode(this Entity entity)
        {
            if (entity == null)
            {
                return false;
            }

            return entity.HasComponent<GraphNodeComponent>();
        }

        public static float GetStatusValueOrDefault(this Entity entity, int statusValueId, float defaultValue = 0)
        {
            if (entity.TryGetComponent<StatusValueContainer>(out var statusValueContainer))
            {
                // The container decides what a missing id yields; defaultValue is also used when
                // there is no container at all.
                return statusValueContainer.GetByIdOrReturnDefault(statusValueId, defaultValue);
            }

            return defaultValue;
        }

        public static StatusValue GetStatusValue(this Entity entity, int statusValueId)
        {
            if (entity.TryGetComponent<StatusValueContainer>(out var statusValueContainer))
            {
                return statusValueContainer.GetById(statusValueId);
            }

            // Null here means no container; what GetById returns for an unknown id depends on the
            // container.
            return null;
        }

        public static List<Entity> GetAmmoStacks(this Entity entity, int caliberId)
        {
            if (entity.TryGetComponent<SlotsComponent>(out var component))
            {
                // Flattens the items of every slot, keeps those whose template reference equals
                // caliberId, and orders them by quantity ascending, with a missing quantity
                // counting as 0. Stacks holding 30, 5 and 12 come back as 5, 12, 30.
                return component.Slots.SelectMany(s => s.Value.Items
                    .Where(i => i.HasComponent<TemplateReferenceComponent>())
                    .Where(i => i.GetComponent<TemplateReferenceComponent>().Reference == caliberId))
                    .OrderBy(i => i.GetComponent<StatusValueContainer>().GetByIdOrReturnDefault(GameLogicIDs.ItemStatusValues.Quantity, 0f)).ToList();
            }
            // Null means no SlotsComponent, while an empty list means slots exist but hold no
            // matching ammo.
            return null;
        }

        public static bool HasStatusValue(this Entity entity, int statusValueId)
        {
            if (entity == null)
            {
                return false;
            }

            // False for a null entity, a missing container, or a container without the id.
            return entity.TryGetComponent<StatusValueContainer>(out var statusValueContainer) && statusValueContainer != null && statusValueContainer.DoesContain(statusValueId);
        }

        public static bool HasStatusEffect(this Entity entity, int statusEffectId)
        {
            return entity.GetComponents<StatusEffectComponent>().Any(a => a.Id == statusEffectId);
        }

        public static IActionCostEvaluator GetActionCostEvaluator(this Entity entity, IActionCostEvaluator defaultEvaluator = null)
        {
            // Lookup order: the entity's own evaluator component first, then the caller's default,
            // then the shared static instance.
            if (!entity.TryGetComponent(out IActionCostEvaluator actionCostEvaluator))
            {
                actionCostEvaluator = defaultEvaluator ?? sDefaultActionCostEvaluator;
            }

            return actionCostEvaluator;
        }

        public static bool CheckStatusValueThreshold(this Entity entity, int statusValueId, int threshold, StatusValueThresholdComparison comparison)
        {
            // A missing status value is an error here and throws InvalidOperationException, while
            // the other status helpers fall back to defaults.
            if (!(entity.GetComponent<StatusValueContainer>()).TryGet(statusValueId, out StatusValue statusValue))
            {
                throw new InvalidOperationException($"Unable to retrieve statusValue '{GameLogicIDs.GetPropertyName(statusValueId)}' from EnvironmentEntity");
            }

            switch (comparison)
            {
                case StatusValueThresholdComparison.GreaterOrEqual:
                    return statusValue.Value >= threshold;
                case StatusValueThresholdComparison.Equal:
                    // Equality allows a tolerance of under half a unit. With threshold 2, a value
                    // of 2.4 matches and 2.6 does not.
                    return Math.Abs(statusValue.Value - threshold) < 0.5f;
                case StatusValueThresholdComparison.LesserOrEqual:
                    return statusValue.Value <= threshold;
                case StatusValueThresholdComparison.Greater:
                    return statusValue.Value > threshold;
                case StatusValueThresholdComparison.Lesser:
                    return statusValue.Value < threshold;
                case StatusValueThresholdComparison.ModuloIsZero:
                    // True when the value divides evenly by threshold, e.g. 12 with threshold 4.
                    return statusValue.Value % threshold == 0;
                default:
                    // Any comparison kind not listed above throws, so a new enum member needs its
                    // own case here.
                    throw new NotImplementedException();
            }
        }

        public static bool ExecuteComponentFunc<T>(this Entity entity, Func<T, bool> check) where T : IComponent
        {
            // The check runs only when the component exists, so it never receives a missing
            // component.
            return entity.TryGetComponent<T>(out var component) && check(component);
        }

        public static bool IsOfTeam(this EntitySystem entitySystem, Entity entity, int teamId)
        {
            // The component is looked up through the EntitySystem rather than the entity; a
            // team-less entity is of no team.
            return entitySystem.TryGetComponent(entity, out TeamComponent teamComponent) &&
                   teamComponent.Team.ID == teamId;
        }

        public static IEnumerable<T> GetEntitiesWith<T>(this IEnumerable<Entity> entities) where T : IComponent
        {
            foreach (var entity in entities)
            {
                // The TryGetComponent result is ignored; entities whose component equals
                // default(T) are skipped instead, so for value-type T a default-valued component
                // is skipped too.
                entity.TryGetComponent(out T component);
                if (Equals(component, default(T))) continue;

                // Lazily yields components, not entities, in the order of the input sequence.
                yield return component;
            }
        }

        public static bool IsInFieldOfViewOrDetectionOf(this Entity entity, TeamComponent team)
        {
            // A null team means nobody is watching, so the result is false.
            if (team == null)
                return false;

            foreach (var teammate in team.Team.Members)
            {
                // A teammate's field-of-view list is checked first; its detection list is checked
                // only if that fails, and any single hit returns true.
                if (teammate.TryGetComponent(out FieldOfViewComponent fow) &&
                    fow.VisibleAgents.Contains(entity))
                {
                    return true;
                }

                if (teammate.TryGetComponent(out DetectionComponent detection) &&
                    detection.VisibleAgentsNear.Contains(entity))
                {
                    return true;
                }
            }

            return false;
        }

        public static Entity GetCampaignEntity(this EntitySystem entitySystem)
        {
            // If several entities carry campaign data, the first one the system returns is used;
            // null if none.
            return entitySystem.GetEntitiesWithComponent<CampaignDataComponent>().FirstOrDefault();
        }

        public static void CleanBattleMapComponents(this EntitySystem entitySystem, Entity entity)
        {
            // After these removals IsSpawned becomes false, and IsAgentDespawned becomes true
            // unless the entity has a node-graph position.
            entitySystem.RemoveComponents<IPositionComponent>(entity);
            entitySystem.RemoveComponents<TeamComponent>(entity);
            entitySystem.RemoveComponents<CharacterSpawnInfoComponent>(entity);
            entitySystem.RemoveComponents<SpawnGroupComponent>(entity);
        }

        public static bool HasOccupationAt(this Entity entity, IntVector2D targetPosition)
        {
            if (!entity.TryGetComponent(out IPositionComponent positionComponent))
            {
                // Both a position and tile occupation are required; an entity lacking either
                // occupies nothing.
                return false;
            }

            if (!entity.TryGetComponent(out TileOccupationComponent tileOccupationComponent))
            {
                return false;
            }

            var rootPosition = positionComponent.GridPosition;

            // Every occupation counts, blocking or not, unlike GetNearestPositionTo. With a root
            // at (3,3) and an offset (0,1), the target (3,4) matches.
            return tileOccupationComponent.Occupations.Exists(t => rootPosition + (IntVector2D) t.RelativePosition == targetPosition);
        }

        public static T GetOrCreateComponent<T>(this EntitySystem self, Entity entity) where T : IComponent, new()
        {
            // The lookup goes through the entity but the add goes through the system, so a new
            // component is registered with the EntitySystem and later calls get that same
            // instance.
            if (!entity.TryGetComponent(out T component))
            {
                component = new T();
                self.AddComponent(entity, component);
            }

            return component;
        }
    }
}
