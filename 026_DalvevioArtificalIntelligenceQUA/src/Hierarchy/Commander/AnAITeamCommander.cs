/*
 * Base team commander that owns a graph of areas of interest, built from the gameworld's triggers.
 * It also holds a runtime data component stored on a per-team commander entity. Update drives the
 * lifecycle: InitLoadedOrNewGame once per instance, OnFirstUpdate once per runtime data record,
 * then OnUpdate on every call. Reports from agents raise the whole team to suspicious or alarmed
 * awareness, depending on the first reported event. Lookup helpers find areas, guard points and
 * patrol routes by id, tag or distance for subclasses.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander
{
    public abstract class AnAITeamCommander : IAITeamCommander,
                                              IAITeamCommanderExtensions
    {
        protected readonly IAITeam                          AITeam;
        /// <summary>
        /// Filled once in the constructor. Each wrapper's ConnectedAreas points at other wrappers
        /// in this same list.
        /// </summary>
        public            List<AreaOfInterestWrapper>       AreasOfInterest { get; } = new List<AreaOfInterestWrapper>();
        protected readonly IGameworldInstance               GameworldInstance;
        protected readonly IRandomNumberGenerator           RandomNumberGenerator;
        /// <summary>
        /// Component on the team's commander entity in the entity system. Its HasUpdatedBefore flag
        /// decides whether OnFirstUpdate still has to run.
        /// </summary>
        private readonly   AnAITeamCommanderRuntimeDataComponent mRuntimeData;
        /// <summary>
        /// Per-instance flag, so InitLoadedOrNewGame runs on the first Update of every commander
        /// object, whatever the runtime data says.
        /// </summary>
        private            bool                             mLoadedOrNewGameExecuted;
        
        protected AnAITeamCommander(IAITeam             aiTeam,
                                    IGameworldInstance  gameworldInstance,
                                    IRandomNumberGenerator randomNumberGenerator)
        {
            this.RandomNumberGenerator = randomNumberGenerator;
            this.GameworldInstance     = gameworldInstance;
            
            this.AITeam = aiTeam;
            // GameworldInstance and AITeam must be set before these two calls, which read them to
            // build the areas and to find the team's commander entity.
            this.CreateLevelRepresentation();
            this.mRuntimeData = this.GetRuntimeData<AnAITeamCommanderRuntimeDataComponent>();
        }

        protected T GetRuntimeData<T>() where T : IComponent, new()
        {
            var ecs                       = this.GameworldInstance.MetaSystemsContext.EntitySystem;
            // Looks for an entity whose CommanderTeamReferenceComponent carries this team's id. If
            // several match, the first one returned is used.
            var commanderRuntimeDataQuery = ecs.Query(entity1 => entity1.TryGetComponent(out CommanderTeamReferenceComponent teamReferenceComponent)
                                                         && teamReferenceComponent.TeamID == AITeam.Team.ID);
            var commanderEntity = commanderRuntimeDataQuery.FirstOrDefault();

            if (commanderEntity == null)
            {
                // No commander entity exists yet, so one is created from the commander template
                // and tagged with the team id so that later lookups for this team find it.
                commanderEntity = this.GameworldInstance.EntityFactory
                                                        .CreateEntityFromTemplateId(GameLogicIDs.TemplateIdentifiers.Commander);
                commanderEntity
                    .AddComponent(new CommanderTeamReferenceComponent
                                      {
                                          TeamID = this.AITeam.Team.ID
                                      });
            }

            // Returns the existing component of type T on that entity, or adds a new one.
            return ecs.GetOrCreateComponent<T>(commanderEntity);
        }

        public void Update(int currentRound)
        {
            if (!this.mLoadedOrNewGameExecuted)
            {
                // The flag is set before the call, so a failing InitLoadedOrNewGame is not retried
                // on the next Update.
                this.mLoadedOrNewGameExecuted = true;
                this.InitLoadedOrNewGame();
            }

            if (!this.mRuntimeData.HasUpdatedBefore)
            {
                // The flag is set only after OnFirstUpdate returns, so if OnFirstUpdate throws it
                // runs again on the next Update.
                this.OnFirstUpdate();
                this.mRuntimeData.HasUpdatedBefore = true;
            }

            this.OnUpdate(currentRound);
        }

        public virtual void InitLoadedOrNewGame()
        {
        }

        public abstract void OnCommandAssumed();

        public virtual void OnPointOfInterestReported(PointOfInterest pointOfInterest)
        {
        }

        public virtual void OnMessageReceived(string message)
        {
        }

        public virtual void OnInformationRelayed(IAIAgent agent)
        {
            // Only the first event is used. The agent must report at least one, since First throws
            // on an empty sequence.
            var aiAgentEvent = agent.GetMostImportantEventsSinceLastReport().
                                     First();

            // Smoke, global noise and cut fences make the team suspicious. Every other hint,
            // including any not listed, alarms it.
            switch (aiAgentEvent.DataHint)
            {
                case AIAgentRuntimeDataHint.SMOKE:
                case AIAgentRuntimeDataHint.GLOBAL_NOISE:
                case AIAgentRuntimeDataHint.CUTFENCE:
                    this.SetTeamToSuspiciousState(agent);
                    break;

                case AIAgentRuntimeDataHint.ENEMY_SPOTTED:
                case AIAgentRuntimeDataHint.SNITCHED_TO:
                case AIAgentRuntimeDataHint.DAMAGE_TAKEN:
                case AIAgentRuntimeDataHint.EXPLOSION:
                case AIAgentRuntimeDataHint.SQUAD_LEADER:
                case AIAgentRuntimeDataHint.COMMANDER:
                case AIAgentRuntimeDataHint.CORPSE_SPOTTED:
                case AIAgentRuntimeDataHint.BLISS:
                default:
                    this.SetTeamToAlarmedState(agent);
                    break;
            }
        }

        public abstract void OnAgentAdded(IAIAgent aiAgent);

        public abstract void OnAgentDied(IAIAgent deadAgent);

        public abstract void OnAgentRemoved(IAIAgent aiAgent);

        protected abstract void OnFirstUpdate();

        protected abstract void OnUpdate(int currentRound);

        void IAITeamCommanderExtensions.ExecuteActivity(int                activityId,
                                                        ITriggerActivityContext activityContext,
                                                        Entity           source,
                                                        params Entity[]  targets)
        {
            this.GameworldInstance.ActivitySystem.RunTriggerActivity(activityId, activityContext, source, targets);
        }

        /// <summary>
        /// Runs the activity with the environment entity as source and no targets.
        /// </summary>
        void IAITeamCommanderExtensions.ExecuteActivityOnEnvironment(int activityId, ITriggerActivityContext activityContext)
        {
            ((IAITeamCommanderExtensions) this).ExecuteActivity(activityId, activityContext, this.GameworldInstance.EnvironmentEntity);
        }

        private void CreateLevelRepresentation()
        {
            // Two passes: all triggers are wrapped first, so the loop below can resolve each
            // connection to a wrapper by id.
            AreasOfInterest.AddRange(GameworldInstance.AreaOfInterestController.RuntimeAreaOfInterestTriggers
                                                      .Select(a => new AreaOfInterestWrapper(a)));

            // Yeah very messy sorry for that.
            foreach (var area in AreasOfInterest)
            {
                // Connected triggers with no wrapper in the list map to null and are removed by
                // NotNull.
                var adjacentAreas = area.RuntimeAreaOfInterestTrigger.ConnectedRuntimeAreasOfInterest
                                        .ToList()
                                        .Select(b => AreasOfInterest.FirstOrDefault(c => c.RuntimeAreaOfInterestTrigger.Id == b.Id))
                                        .ToList()
                                        .NotNull()
                                        .ToList();

                area.ConnectedAreas
                    .AddRange(adjacentAreas);
            }
        }

        /// <summary>
        /// Assigns the agent to the closest guard point found across all areas within maxDistance
        /// of its grid cell. Nothing changes when none is found.
        /// </summary>
        protected void DEV_FindAndSetClosestFreeGuardPoint(IAIAgent aiAgent, float maxDistance)
        {
            var pos = aiAgent.Entity.GetAgentGridPosition();
            var closestGuardPoint = AIMapRepresentationExtensions.GetClosestGuardPoint(this.AreasOfInterest, pos, maxDistance, true);

            if (closestGuardPoint != null)
            {
                closestGuardPoint.AssociatedAIAgent = aiAgent;
            }
        }

        /// <summary>
        /// Same search for patrol routes; the agent is added to the route found, if there is one.
        /// </summary>
        protected void DEV_FindAndSetClosestPatrolRoute(IAIAgent aiAgent, float maxDistance)
        {
            var pos = aiAgent.Entity.GetAgentGridPosition();
            var closestPatrolRoute = AIMapRepresentationExtensions.GetClosestPatrolRoute(this.AreasOfInterest, pos, maxDistance, true);

            if (closestPatrolRoute != null)
            {
                closestPatrolRoute.AddAgent(aiAgent);
            }
        }

        /// <summary>
        /// A squad is idle when it has no current command or its command status is Idle. The
        /// sequence is evaluated lazily.
        /// </summary>
        protected IEnumerable<AISquad> GetIdleSquads()
        {
            return this.AITeam.GetSquads()
                .Where(squad => squad.CurrentCommand?.CommandStatus == AISquadCommandStatus.Idle ||
                                squad.CurrentCommand == null);
        }

        protected virtual void SetTeamToSuspiciousState(IAIAgent reportingAgent = null)
        {
            foreach (var agent in this.AITeam)
            {
                agent.SetToMinimumSuspiciousState();
            }

            // Team awareness is recomputed once, after every agent has been raised.
            this.AITeam.UpdateAwarenessState();
        }

        protected virtual void SetTeamToAlarmedState(IAIAgent reportingAgent = null)
        {
            foreach (var agent in this.AITeam)
            {
                // Agents whose squad carries IgnoreWhenAlarmed keep their state, but the team's
                // awareness is still recomputed below.
                if (agent.AISquad.Tags.Contains(SquadTags.IgnoreWhenAlarmed))
                {
                    continue;
                }

                agent.SetToMinimumAlarmedState();
            }

            this.AITeam.UpdateAwarenessState();
        }

        public AreaOfInterestWrapper GetAreaOfInterest(string id)
        {
            return GetAreaById(id);
        }

        /// <summary>
        /// The area the squad's members stand closest to on average (see
        /// GetSquadDistanceToAreaOfInterest), or null without areas or members.
        /// </summary>
        public AreaOfInterestWrapper GetClosestAreaOfInterest(AISquad aiSquad)
        {
            var entities = aiSquad.Select(a => a.Entity).ToList();
            if (entities.Count == 0)
            {
                return null;
            }
            return AreasOfInterest.OrderBy(a => a.GetSquadDistanceToAreaOfInterest(entities)).FirstOrDefault();
        }

        /// <summary>
        /// The area whose center of gravity lies closest to the squad's center of gravity.
        /// </summary>
        public AreaOfInterestWrapper GetClosestAreaOfInterestByCoG(AISquad aiSquad)
        {
            // OrderBy is stable, so on equal distances the area listed earlier in AreasOfInterest
            // wins. With no areas the result is null.
            return AreasOfInterest.OrderBy(a => aiSquad.DistanceFromSquadCoG(a.CenterOfGravity)).FirstOrDefault();
        }

        public AreaOfInterestWrapper GetClosestAreaOfInterest(IAIAgent aiAgent)
        {
            // A null agent gives null instead of reaching the entity overload.
            return aiAgent == null ? null : GetClosestAreaOfInterest(aiAgent.Entity);
        }

        /// <summary>
        /// The area with the cell nearest to the entity's grid position, or null.
        /// </summary>
        public AreaOfInterestWrapper GetClosestAreaOfInterest(Entity entity)
        {
            return GetClosestAreaOfInterest(entity.GetAgentGridPosition());
        }

        public AreaOfInterestWrapper GetClosestAreaOfInterest(IntVector2D position)
        {
            // Same tie rule: equal distances keep list order, and an empty list gives null.
            return AreasOfInterest.OrderBy(a => a.DistanceToClosestPointInArea(position)).FirstOrDefault();
        }

        /// <summary>
        /// The area closest to where the snapshot's entity was last known to be; null without a
        /// snapshot or a last known position.
        /// </summary>
        public AreaOfInterestWrapper GetClosestAreaOfInterestForLastKnownPosition(IAgentSnapshot agentSnapshot)
        {
            PointOfInterest lastKnownPosition;
            if (agentSnapshot == null || !agentSnapshot.TryGetLastKnownPosition(out lastKnownPosition))
            {
                return null;
            }
            return GetClosestAreaOfInterest(lastKnownPosition.Position);
        }

        /// <summary>
        /// The first area that holds the agent's cell, or null when it stands outside all of them.
        /// </summary>
        public AreaOfInterestWrapper GetContainingAreaOfInterest(IAIAgent aiAgent)
        {
            return aiAgent == null ? null : AreasOfInterest.FirstOrDefault(a => a.IsInArea(aiAgent));
        }

        public AreaOfInterestWrapper GetAreaOfInterestWithTag(Tag tag)
        {
            // Returns the first tagged area in list order, or null when no area carries the tag.
            return AreasOfInterest.FirstOrDefault(a => a.AreaTags.Contains(tag));
        }

        /// <summary>
        /// Searches the guard points carrying the tag in every area for the one closest to the
        /// position within maxDistance.
        /// </summary>
        public GuardPointWrapper GetFromAllAoIClosestGuardPointWithTag(IntVector2D position, Tag tag, float maxDistance, bool mustBeFree)
        {
            // All tagged guard points are gathered into one list, so a single closest-point search
            // covers every area.
            return AreasOfInterest.SelectMany(a => a.GetGuardPointsWithTags(tag)).ToList()
                                  .GetClosestGuardPoint(position, maxDistance, mustBeFree);
        }

        /// <summary>
        /// Like GetFromAllAoIClosestGuardPointWithTag for patrol routes; with mustBeFree only routes
        /// without assigned agents count.
        /// </summary>
        public PatrolRouteWrapper GetFromAllAoIClosestPatrolRouteWithTag(IntVector2D position, Tag tag, float maxDistance, bool mustBeFree)
        {
            // When mustBeFree is set, occupied routes are filtered out before ordering, so a
            // closer busy route cannot hide a free one.
            var nearest = AreasOfInterest.SelectMany(a => a.GetPatrolRoutesWithTags(tag))
                                         .Where(a => !mustBeFree || a.AssignedAIEntities.Count == 0)
                                         .OrderBy(a => a.GetDistanceToClosestPatrolPoint(position))
                                         .FirstOrDefault();
            // The limit is checked only on the winner: if the nearest route is 7 away and
            // maxDistance is 5, the result is null.
            if (nearest == null || nearest.GetDistanceToClosestPatrolPoint(position) > maxDistance)
            {
                return null;
            }
            return nearest;
        }

        /// <summary>
        /// Linear search on the trigger id. The first match wins, and an unknown id gives null.
        /// </summary>
        protected AreaOfInterestWrapper GetAreaById(string ID)
        {
            foreach (var areaOfInterest in AreasOfInterest)
            {
                if (areaOfInterest.RuntimeAreaOfInterestTrigger.Id == ID)
                {
                    return areaOfInterest;
                }
            }

            return null;
        }

        /// <summary>
        /// Searches every area's patrol routes in list order; returns null when no route has the
        /// id.
        /// </summary>
        protected virtual PatrolRouteWrapper GetPatrolRouteByID(string ID)
        {
            foreach (var areaOfInterest in AreasOfInterest)
            {
                foreach (var patrolRoute in areaOfInterest.PatrolRoutes)
                {
                    if (patrolRoute.ID == ID)
                    {
                        return patrolRoute;
                    }
                }
            }

            return null;
        }

        protected virtual GuardPointWrapper GetDefensePointByID(string ID)
        {
            foreach (var areaOfInterest in AreasOfInterest)
            {
                foreach (var guardPoint in areaOfInterest.GuardPoints)
                {
                    // Only guard points tagged Defend count. One with the right id but without the
                    // tag is passed over, and the search goes on.
                    if (guardPoint.GuardPointTags.Contains(GuardPoint.Defend) && guardPoint.ID == ID)
                    {
                        return guardPoint;
                    }
                }
            }

            return null;
        }
    }
}
