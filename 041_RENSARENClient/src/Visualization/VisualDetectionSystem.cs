/*
 * Decides how each registered visual entity is shown: Visible, InFieldOfView or Invisible. It
 * keeps a record per entity of the agent ids it sees, filled from batches of perception changes,
 * and of the tiles it sees, filled from field-of-view results. Update first applies each change to
 * these records and redraws line of sight, then recomputes visibility once for all visual
 * entities. The set of own and friendly agents is rebuilt from the scene's controlled teams on
 * each call. A whole-map-visible flag makes the queries report full visibility.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.DebugVisualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using Vector3 = UnityEngine.Vector3;

namespace RENSAREN.Client.Visualization
{
    public class VisualDetectionSystem : IVisualDetectionSystem
    {
        /// <summary>
        /// IsFriendlyActiveEntity compares these ids with the current state ids of the health and
        /// consciousness components.
        /// </summary>
        private const int DeadHealthStateId = 1441905;
        private const int MiaConsciousnessStateId = 1441907;

        private readonly EntitySystem mEntitySystem;
        private readonly IFieldOfViewVisualization mFieldOfViewVisualization;
        private readonly ILineOfSightVisualization mLoSVisualization;
        private readonly IScene mScene;
        private readonly TeamInfoComponent mTeamInfoComponent;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly bool mWholeMapVisible;
        /// <summary>
        /// Records may exist for entities outside the friendly set, but the visibility and counting
        /// queries only read them for friendly agents.
        /// </summary>
        private readonly Dictionary<Entity, EntityPerception> mEntityPerceptions = new Dictionary<Entity, EntityPerception>();
        /// <summary>
        /// Positions set through UpdateEntityPosition take precedence over the position component
        /// in IsInAnyOwnEntitySeenTiles.
        /// </summary>
        private readonly Dictionary<Entity, IntVector2D> mEntityPositions = new Dictionary<Entity, IntVector2D>();
        /// <summary>
        /// True adds an entity to the always-visible set. False cannot hide an entity whose own
        /// IsAlwaysVisible() is true, because IsAlwaysVisible ORs the two.
        /// </summary>
        private readonly Dictionary<Entity, bool> mAlwaysVisible = new Dictionary<Entity, bool>();

        /// <summary>
        /// Re-queried from the entity system each time it is enumerated.
        /// </summary>
        private IEnumerable<int> AlwaysVisibleObjects =>
            mEntitySystem.Query(IsAlwaysVisible)
                            .Select(entity => entity.Id);

        private bool IsAlwaysVisible(Entity entity) => entity.IsAlwaysVisible() || (mAlwaysVisible.TryGetValue(entity, out var changedVisibility) && changedVisibility);

        public VisualDetectionSystem(IScene scene, EntitySystem entitySystem, IVisualEntityRegistry visualEntityRegistry, ILineOfSightVisualization losVisualization, IFieldOfViewVisualization fieldOfViewVisualization,
            TeamInfoComponent teamInfoComponent, bool wholeMapVisible = false)
        {
            mWholeMapVisible = wholeMapVisible;
            mFieldOfViewVisualization = fieldOfViewVisualization;
            mEntitySystem = entitySystem;
            mScene = scene;
            mVisualEntityRegistry = visualEntityRegistry;
            mLoSVisualization = losVisualization;
            mTeamInfoComponent = teamInfoComponent;
        }

        public void Update(PerceptionChanges[] perceptionChanges)
        {
            if (perceptionChanges == null || perceptionChanges.Length == 0)
            {
                return;
            }

            // The friendly set is built once per batch and shared by every change in it.
            var ownAgents = PrepareOwnAndFriendlyAgents();
            foreach (var agentPerceptionChange in perceptionChanges)
            {
                if (agentPerceptionChange.Index < 0)
                {
                    continue;
                }
                ApplyPerceptionChange(agentPerceptionChange, ownAgents);
            }

            // Visibility is worked out only once, after every change in the batch has been
            // applied.
            ApplyVisibilityChanges();
        }

        /// <summary>
        /// Counts the friendly agents that see the entity: the entity itself if it is friendly,
        /// plus each friendly agent whose SeenAgents holds its id. A friendly agent seen by two
        /// other friendly agents gives 3. With the whole map visible it returns a fixed 10000, and
        /// an entity without a TileVisibilityComponent gives 0.
        /// </summary>
        public int OwnEntitiesThatSee(Entity entity)
        {
            if (mWholeMapVisible)
            {
                return 10000;
            }
            if (!entity.HasComponent<TileVisibilityComponent>())
            {
                return 0;
            }

            var ownEntities = PrepareOwnAndFriendlyAgents();
            var result = 0;
            foreach (var ownEntity in ownEntities)
            {
                if (ownEntity == entity)
                {
                    result = result + 1;
                    continue;
                }
                if (!mEntityPerceptions.TryGetValue(ownEntity, out var perception))
                {
                    continue;
                }
                if (perception.SeenAgents.Contains(entity.Id))
                {
                    result = result + 1;
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike IsInAnyOwnEntitySeenTiles, this reads each friendly agent's
        /// FieldOfViewComponent.VisibleTiles directly, not the stored SeenTiles; agents without the
        /// component or with a null tile set are skipped.
        /// </summary>
        public bool HasOwnEntitiesWithFieldOfViewAt(IntVector2D position)
        {
            if (mWholeMapVisible)
            {
                return true;
            }

            var ownEntities = PrepareOwnAndFriendlyAgents();
            foreach (var ownEntity in ownEntities)
            {
                FieldOfViewComponent fovComponent;
                if (!ownEntity.TryGetComponent(out fovComponent))
                {
                    continue;
                }

                if (fovComponent.VisibleTiles == null)
                {
                    continue;
                }

                if (fovComponent.VisibleTiles.Contains(position))
                {
                    return true;
                }
            }

            return false;
        }

        public void UpdateEntityPosition(Entity entity, IntVector2D targetPosition)
        {
            if (mEntityPositions.ContainsKey(entity))
            {
                mEntityPositions[entity] = targetPosition;
                return;
            }
            mEntityPositions.Add(entity, targetPosition);
        }

        public void UpdateAlwaysVisible(Entity entity, bool isAlwaysVisible)
        {
            mAlwaysVisible[entity] = isAlwaysVisible;
        }

        /// <summary>
        /// Stores the total field-of-view result as the entity's SeenTiles, creating its record if
        /// needed, and forwards the same set to the field-of-view visualization; visual entity
        /// visibility is not recomputed here.
        /// </summary>
        public void Update(Entity entity, FovResult fovResult)
        {
            var isOwnEntity = PrepareOwnAndFriendlyAgents().Contains(entity);
            GetEntityPerceptionFor(entity).SeenTiles = fovResult.TotalResult;
            mFieldOfViewVisualization.Update(entity, fovResult.TotalResult, isOwnEntity);
        }

        /// <summary>
        /// Appearing ids are added before disappearing ids are removed, so an id listed in both
        /// ends up absent. The line-of-sight view is redrawn once per change.
        /// </summary>
        private void ApplyPerceptionChange(PerceptionChanges perceptionChange, HashSet<Entity> ownAgents)
        {
            ProcessAppearingEntities(perceptionChange);
            ProcessDisappearingEntities(perceptionChange);
            ProcessDiedEntities(ownAgents);

            UpdateLoS();
        }

        private void UpdateLoS()
        {
            // Redraws the whole line-of-sight view, so symbols in the grid also follow characters
            // added to or removed from the line of sight and the field of view.
            if (mLoSVisualization != null)
            {
                mLoSVisualization.UpdateAll();
            }
        }
        private HashSet<Entity> PrepareOwnAndFriendlyAgents()
        {
            return GetFriendlyActiveEntities();
        }

        /// <summary>
        /// Drops the perception record of every scene-owned entity outside the friendly active set,
        /// such as one that is despawned or whose health state id equals DeadHealthStateId. Its
        /// seen agents and tiles then stop counting, and its line of sight is refreshed.
        /// </summary>
        private void ProcessDiedEntities(HashSet<Entity> ownAgents)
        {
            var nonFriendlyEntites = mScene.OwnedEntites.Where(entity => !ownAgents.Contains(entity));

            foreach (var nonFriendlyEntity in nonFriendlyEntites)
            {
                mEntityPerceptions.Remove(nonFriendlyEntity);
                // mLoSVisualization is used here with the same null check that UpdateLoS applies.
                mLoSVisualization?.Update(nonFriendlyEntity);
            }
        }

        /// <summary>
        /// Each visual entity gets exactly one state: Visible takes precedence, and InFieldOfView
        /// only applies to entities outside the visible set.
        /// </summary>
        private void ApplyVisibilityChanges()
        {
            var visibleEntities = GetAllVisibleEntities();
            var ownAgents = PrepareOwnAndFriendlyAgents();

            foreach (var visualEntity in mVisualEntityRegistry.OfType<IVisualEntity>())
            {
                var visibility = visibleEntities.Contains(visualEntity) ? VisualEntityVisibility.Visible : VisualEntityVisibility.Invisible;
                // if not in the immediate seen entities but inside the field of view of an own agent
                if (visibility == VisualEntityVisibility.Invisible && IsInAnyOwnEntitySeenTiles(visualEntity.Entity, ownAgents))
                {
                    visibility = VisualEntityVisibility.InFieldOfView;
                }

                visualEntity.PropagateCharacterVisibility(visibility);
            }
        }

        /// <summary>
        /// Returns true if any tile listed in the target's TileVisibilityComponent lies in some
        /// friendly agent's SeenTiles. A target without that component or without a known position
        /// never counts.
        /// </summary>
        private bool IsInAnyOwnEntitySeenTiles(Entity target, HashSet<Entity> ownAgents)
        {
            TileVisibilityComponent visibilityComponent;
            if(!target.TryGetComponent(out visibilityComponent))
            {
                return false;
            }

            IntVector2D targetPosition;
            if (!mEntityPositions.TryGetValue(target, out targetPosition))
            {
                IPositionComponent position;
                if (!target.TryGetComponent(out position))
                {
                    return false;
                }
                targetPosition = position.GridPosition;
            }

            foreach (var visibility in visibilityComponent.Visibilities)
            {
                // Relative offsets are shifted by the target's grid position, so an offset of (1,
                // 0) for a target at (4, 4) checks tile (5, 4).
                var visibilityPosition = (IntVector2D)visibility.RelativePosition + targetPosition;
                foreach (var ownAgent in ownAgents)
                {
                    EntityPerception perception;
                    if (!mEntityPerceptions.TryGetValue(ownAgent, out perception))
                    {
                        continue;
                    }

                    if (perception.SeenTiles == null)
                    {
                        continue;
                    }

                    if (perception.SeenTiles.Contains(visibilityPosition))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Collects every friendly agent, the entity it carries if any, every agent id in friendly
        /// agents' perceptions, and all always-visible entities. Ids without a registered visual
        /// entity are skipped, and duplicates collapse in the set. With the whole map visible,
        /// every registered visual entity is returned.
        /// </summary>
        private HashSet<IVisualEntity> GetAllVisibleEntities()
        {
            if (mWholeMapVisible)
            {
                return new HashSet<IVisualEntity>(mVisualEntityRegistry.OfType<IVisualEntity>());
            }

            var result = new HashSet<IVisualEntity>();
            var ownAgentsToUse = PrepareOwnAndFriendlyAgents();
            foreach (var agent in ownAgentsToUse)
            {
                LookupVisualEntityAndAdd(agent.Id, result);
                CarriedEntityComponent carriedEntityComponent;
                if (agent.TryGetComponent(out carriedEntityComponent) && carriedEntityComponent.Entity != null)
                {
                    LookupVisualEntityAndAdd(carriedEntityComponent.Entity.Id, result);
                }
            }

            foreach (var agentPerception in mEntityPerceptions)
            {
                if (ownAgentsToUse.Contains(agentPerception.Key))
                {
                    LookupVisualEntityAndAdd(agentPerception.Value.SeenAgents, result);
                }
            }

            LookupVisualEntityAndAdd(AlwaysVisibleObjects, result);
            return result;
        }

        private void LookupVisualEntityAndAdd(IEnumerable<int> entityIds, HashSet<IVisualEntity> result)
        {
            foreach (var entityId in entityIds)
            {
                LookupVisualEntityAndAdd(entityId, result);
            }
        }

        private void LookupVisualEntityAndAdd(int entityId, HashSet<IVisualEntity> result)
        {
            IVisualEntity visualEntity;
            if (mVisualEntityRegistry.TryGet(entityId, out visualEntity))
            {
                result.Add(visualEntity);
            }
        }

        /// <summary>
        /// An entity without a perception record has nothing to remove, so unlike
        /// ProcessAppearingEntities no record is created here.
        /// </summary>
        private void ProcessDisappearingEntities(PerceptionChanges perceptionChanges)
        {
            var entity = perceptionChanges.Entity;
            EntityPerception perceptionForEntity;
            if (!mEntityPerceptions.TryGetValue(entity, out perceptionForEntity))
            {
                return;
            }

            foreach (var disappearingAgent in perceptionChanges.DisappearingAgents)
            {
                perceptionForEntity.SeenAgents.Remove(disappearingAgent.Id);
            }
        }

        private void ProcessAppearingEntities(PerceptionChanges perceptionChanges)
        {
            var entity = perceptionChanges.Entity;
            var perceptionForEntity = GetEntityPerceptionFor(entity);
            foreach (var appearingAgent in perceptionChanges.AppearingAgentsNear)
            {
                perceptionForEntity.SeenAgents.Add(appearingAgent.Id);
            }
        }

        /// <summary>
        /// Returns the existing record or creates and stores an empty one, whose SeenTiles stays
        /// null until the first field-of-view result.
        /// </summary>
        private EntityPerception GetEntityPerceptionFor(Entity entity)
        {
            EntityPerception perceptionForEntity;
            if (!mEntityPerceptions.TryGetValue(entity, out perceptionForEntity))
            {
                perceptionForEntity = new EntityPerception();
                mEntityPerceptions.Add(entity, perceptionForEntity);
            }
            return perceptionForEntity;
        }

        /// <summary>
        /// For each controlled team with a non-negative id, gathers the members of all its friendly
        /// teams that have non-negative ids and pass IsFriendlyActiveEntity. The hash set keeps an
        /// entity reached through several teams only once.
        /// </summary>
        private HashSet<Entity> GetFriendlyActiveEntities()
        {
            var teamIds = mScene.ControlledTeams;
            var result = new HashSet<Entity>();
            foreach (var controlledTeamId in teamIds.Where(NotMemberOfLootBoxTeam))
            {
                foreach (var friendlyTeamId in mTeamInfoComponent.GetAllFriendlyTeamsFor(controlledTeamId).Where(NotMemberOfLootBoxTeam))
                {
                    foreach (var entity in mTeamInfoComponent[friendlyTeamId].Where(IsFriendlyActiveEntity))
                    {
                        result.Add(entity);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Player agents only need to be not despawned. Other entities also need a health state
        /// other than DeadHealthStateId and a consciousness state other than
        /// MiaConsciousnessStateId.
        /// </summary>
        private static bool IsFriendlyActiveEntity(Entity e)
        {
            if (e.IsPlayerAgent())
            {
                return !e.IsAgentDespawned();
            }

            return !e.IsAgentDespawned() &&
                e.GetComponent<HealthStateComponent>().CurrentState.Id != DeadHealthStateId &&
                e.GetComponent<ConsciousnessStateComponent>().CurrentState.Id != MiaConsciousnessStateId;
        }

        /// <summary>
        /// Any negative team id is rejected here as the LootBox team.
        /// </summary>
        private static bool NotMemberOfLootBoxTeam(int teamId)
        {
            return teamId > -1;
        }

        /// <summary>
        /// One record per entity: the ids of the agents it sees, and the tiles from its latest
        /// field-of-view result.
        /// </summary>
        private class EntityPerception
        {
            public readonly HashSet<int> SeenAgents = new HashSet<int>();
            public HashSet<IntVector2D> SeenTiles;
        }
    }
}
