/*
 * Answers the questions activity assessments ask about one AI agent: which grid cells it can walk
 * or sprint to, which cells lie within a given range around it (optionally cut down by line of
 * sight), and which entities it or its team currently sees. Cell queries start from the agent's
 * grid position. They either read the walk and sprint reachable-cell sets held in the agent's
 * activity assessment context or build a circular area through the injected area calculator.
 * Entity queries read snapshot lists from the agent's context data component or its team memory
 * and project each snapshot to its entity. Every call builds a new list from the agent's state at
 * the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.Core.Compatibility;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TargetSelection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments
{
    public class AIAgentActivityAssessmentConnectorSource : IAIAgentActivityAssessmentConnectorSource
    {
        /// <summary>
        /// The agent every query answers for; its grid position is re-read on each call rather than
        /// stored.
        /// </summary>
        private IAIAgent mAIAgent;

        /// <summary>
        /// Builds the circular areas behind the range-based queries.
        /// </summary>
        private IAreaCalculator mAreaCalculator;

        public AIAgentActivityAssessmentConnectorSource(IAIAgent aiAgent, IAreaCalculator areaCalculator)
        {
            mAreaCalculator = areaCalculator;

            mAIAgent = aiAgent;
        }

        /// <summary>
        /// Reads the sprint reachable set; when includeOwn is false the agent's own cell is
        /// filtered out by value, so a set of 12 cells containing it yields 11.
        /// </summary>
        public List<IntVector2D> SprintReachablePositions(bool includeOwn)
        {
            IntVector2D currentPosition = mAIAgent.Entity.GetAgentGridPosition();
            
            return mAIAgent.ActivityAssessmentContext.SprintRangeCellPositionSet.ReachableCells
                    .Where(p => includeOwn || p != currentPosition).ToList();
        }

        /// <summary>
        /// Same as the sprint query but over the walk reachable set.
        /// </summary>
        public List<IntVector2D> WalkReachablePositions(bool includeOwn)
        {
            IntVector2D currentPosition = mAIAgent.Entity.GetAgentGridPosition();
            
            return mAIAgent.ActivityAssessmentContext.WalkRangeCellPositionSet.ReachableCells
                    .Where(p => includeOwn || p != currentPosition).ToList();
        }

        /// <summary>
        /// Line of sight here is evaluated against an end height of zero.
        /// </summary>
        private ICollection<IntVector2D> CalculateAreaFromAiAgent(int range, bool ignoreLos)
        {
            return CalculateAreaFromAiAgentWithEndHeight(range, ignoreLos, EntityHeight.Zero);
        }

        /// <summary>
        /// Builds the circle of the given range around the agent. Unless ignoreLos is true, the
        /// circle goes through AreaCalculator.ApplyLineOfSight with the agent as viewer and
        /// endHeight as the height at the far cell.
        /// </summary>
        private ICollection<IntVector2D> CalculateAreaFromAiAgentWithEndHeight(int range, bool ignoreLos,
            EntityHeight endHeight)
        {
            ILineOfSightEvaluator lineOfSightEvaluator = mAIAgent.ActivityAssessmentContext.Gameworld.LineOfSightEvaluator;

            List<IntVector2D> circularArea =
                mAreaCalculator.CalculateCircularArea(mAIAgent.Entity.GetAgentGridPosition(), range).ToList();

            return !ignoreLos
                ? AreaCalculator.ApplyLineOfSight(circularArea, lineOfSightEvaluator,
                    LosEntity.FromEntity(mAIAgent.Entity), endHeight)
                : circularArea;
        }

        /// <summary>
        /// The agent's own cell is removed only after the area is built, and only when
        /// ignoreOwnPosition is true.
        /// </summary>
        public List<IntVector2D> RangedPositions(int range, bool ignoreLoS, bool ignoreOwnPosition)
        {
            List<IntVector2D> circularArea = CalculateAreaFromAiAgent(range, ignoreLoS).ToList();

            if (ignoreOwnPosition)
            {
                circularArea.Remove(mAIAgent.Entity.GetAgentGridPosition());
            }

            return circularArea;
        }

        /// <summary>
        /// Gathers every privately seen entity in the order allies, active enemies, passive
        /// enemies, neutrals, and keeps those with at least one adjacent cell in sprint reach. An
        /// entity listed in more than one snapshot list appears once per list.
        /// </summary>
        public List<Entity> PrivateVisibelAnyoneReachable()
        {
            IntVector2D currentPosition = mAIAgent.Entity.GetAgentGridPosition();

            //We filter entities outside of sprint range first
            List<IntVector2D> reachablePositions = mAIAgent.ActivityAssessmentContext.SprintRangeCellPositionSet.ReachableCells
                .Where(p => p != currentPosition).ToList();

            AIAgentContextDataComponent aiAgentContextDataComponent =
                mAIAgent.AIAgentContext.AIAgentContextDataComponent;

            List<Entity> entities = new List<Entity>(0);

            entities.AddMany(aiAgentContextDataComponent.PrivateVisibleAllySnapshots.Select(a => a.Entity));

            entities.AddMany(aiAgentContextDataComponent.PrivateActiveVisibleEnemySnapshots.Select(a => a.Entity));

            entities.AddMany(aiAgentContextDataComponent.PrivatePassiveVisibleEnemySnapshots.Select(a => a.Entity));

            entities.AddMany(aiAgentContextDataComponent.PrivateVisibleNeutralSnapshots.Select(a => a.Entity));

            // The reachable list is searched linearly, so each entity costs its adjacent cells
            // times the reachable cells.
            return entities.Where(a => AnyEntityAdjacentCellReachable(a, reachablePositions)).ToList();
        }

        /// <summary>
        /// Read from the team's shared memory rather than the agent's private snapshots.
        /// </summary>
        public List<Entity> TeamVisibleEnemies()
        {
            return mAIAgent.AIAgentContext.AIAgent.AITeam.AITeamMemory.VisibleEnemySnapshots.Select(a => a
                    .Entity)
                .ToList();
        }

        /// <summary>
        /// Active enemies come first, then passive ones, both from the agent's private view.
        /// </summary>
        public List<Entity> PrivateVisibleEnemies()
        {
            AIAgentContextDataComponent aiAgentContextDataComponent =
                mAIAgent.AIAgentContext.AIAgentContextDataComponent;

            List<Entity> visibleEnemies = aiAgentContextDataComponent.PrivateActiveVisibleEnemySnapshots
                .Select(a => a.Entity).ToList();
            
            visibleEnemies.AddRange(aiAgentContextDataComponent.PrivatePassiveVisibleEnemySnapshots
                .Select(a => a.Entity));
            
            return visibleEnemies;
        }

        /// <summary>
        /// Range is the WeaponEffectiveRange state value truncated to int, so 7.9 gives 7. Line of
        /// sight is checked against targetHeight (0.6 by default) instead of zero.
        /// </summary>
        public List<IntVector2D> WeaponRangePositions(bool ignoreLoS, bool ignoreOwnPosition, float targetHeight = 0.6f)
        {
            EntityHeight endHeight = new EntityHeight(targetHeight);
            
            int range = (int) mAIAgent.AIAgentStateController.AIAgentState[AIAgentStateValueDefinitions.WeaponEffectiveRange];
            
            List<IntVector2D> fovMap = CalculateAreaFromAiAgentWithEndHeight(range, ignoreLoS, endHeight).ToList();

            if (ignoreOwnPosition)
            {
                fovMap.Remove(mAIAgent.Entity.GetAgentGridPosition());
            }

            return fovMap;
        }

        /// <summary>
        /// Uses VisualNearDetectionRange, truncated to int; the far variant below differs only in
        /// the status value it reads.
        /// </summary>
        public List<IntVector2D> FullSightRangePositions(bool ignoreLoS, bool ignoreOwnPosition)
        {
            StatusValue statusValue = mAIAgent.AIAgentContext.StatusValueContainer[GameLogicIDs.AgentStatusValues.VisualNearDetectionRange];

            List<IntVector2D> fovMap = CalculateAreaFromAiAgent((int) statusValue.Value, ignoreLoS).ToList();

            if (ignoreOwnPosition)
            {
                fovMap.Remove(mAIAgent.Entity.GetAgentGridPosition());
            }

            return fovMap;
        }

        /// <summary>
        /// Uses VisualFarDetectionRange, truncated to int.
        /// </summary>
        public List<IntVector2D> PartialSightRangePositions(bool ignoreLoS, bool ignoreOwnPosition)
        {
            StatusValue statusValue = mAIAgent.AIAgentContext.StatusValueContainer[GameLogicIDs.AgentStatusValues.VisualFarDetectionRange];

            List<IntVector2D> fovMap = CalculateAreaFromAiAgent((int) statusValue.Value, ignoreLoS).ToList();

            if (ignoreOwnPosition)
            {
                fovMap.Remove(mAIAgent.Entity.GetAgentGridPosition());
            }

            return fovMap;
        }

        /// <summary>
        /// Wraps the agent's own entity in a one-element list, matching the list form of the other
        /// entity queries.
        /// </summary>
        public List<Entity> SelfSelection()
        {
            List<Entity> selfSelection = new List<Entity>();
            selfSelection.Add(mAIAgent.Entity);
            return selfSelection;
        }

        /// <summary>
        /// Returns every map-authority entity in team memory, not just one, sorted nearest first by
        /// squared grid distance to the agent. Squared distance keeps the same order as plain
        /// distance. An empty list means none is known.
        /// </summary>
        public List<Entity> ClosestAuthority()
        {
            return mAIAgent.AIAgentContext.AIAgent.AITeam.AITeamMemory.AllSnapshots
                .Select(a => a.Entity).Where(IsAuthority).OrderBy(b => b.GetAgentGridPosition().DistanceToSquared(mAIAgent.GridPosition))
                .ToList();
        }

        public List<Entity> PrivateVisibleAllies()
        {
            return mAIAgent.AIAgentContext.AIAgentContextDataComponent.PrivateVisibleAllySnapshots.Select(a => a.Entity)
                .ToList();
        }

        /// <summary>
        /// True when any cell from CreateAdjacentPositions around the entity's cell is in the
        /// reachable list.
        /// </summary>
        private static bool AnyEntityAdjacentCellReachable(Entity entity,
            List<IntVector2D> reachablePositions)
        {
            return IntVector2DExtensions.CreateAdjacentPositions(entity.GetAgentGridPosition())
                .Any(a => IsCellReachable(a, reachablePositions));
        }

        private static bool IsCellReachable(IntVector2D targetPosition,
            List<IntVector2D> reachablePositions)
        {
            return reachablePositions.Contains(targetPosition);
        }

        /// <summary>
        /// Entities without a TeamComponent are never treated as an authority.
        /// </summary>
        private bool IsAuthority(Entity entity)
        {
            TeamComponent teamComponent;

            if (!entity.TryGetComponent(out teamComponent))
            {
                return false;
            }

            return teamComponent.Team.IsMapAuthority;
        }
    }
}
