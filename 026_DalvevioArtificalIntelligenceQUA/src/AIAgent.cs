using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.AssessmentContext;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    /// <summary>
    /// An AI-controlled unit. Each turn it takes its goals from highest to lowest priority, lets
    /// the planner find the actions that lead from its state to the goal, and carries out the first
    /// action of the first plan for which an activity (a skill with its target) can be chosen; when
    /// no goal gives one, it ends its turn.
    /// </summary>
    public class AIAgent : IAIAgent
    {
        private readonly IGameworldInstance mGameworld;
        private readonly AgentActionPlanner mAgentActionPlanner;
        private readonly IAISkillActionFactory mAISkillActionFactory;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public AIAgent(Entity entity, IGameworldInstance gameworld, AgentActionPlanner agentActionPlanner, IAISkillActionFactory aiSkillActionFactory, IRandomNumberGenerator randomNumberGenerator)
        {
            Entity = entity;
            mGameworld = gameworld;
            mAgentActionPlanner = agentActionPlanner;
            mAISkillActionFactory = aiSkillActionFactory;
            mRandomNumberGenerator = randomNumberGenerator;

            AIAgentContext = CreateAIAgentContext();
            AIAgentGoalManager = new AIAgentGoalManager(this);
            // The helpers and the state read the context, so they come after it.
            AIAgentContext.GuardPointHelper = new GuardPointHelper(AIAgentContext, randomNumberGenerator);
            AIAgentContext.PatrolRouteHelper = new PatrolRouteHelper(AIAgentContext, randomNumberGenerator, GetOrCreateComponent<PatrolRouteRuntimeDataComponent>());
            AIAgentStateController = new AIAgentStateController(this);
            ActivityAssessmentContext = new ActivityAssessmentContext(this, gameworld, randomNumberGenerator);
            AIAgentActivityAssessmentConnectorSource = new AIAgentActivityAssessmentConnectorSource(this, gameworld.AreaCalculator);

            // The first role the configuration allows is the starting role.
            CurrentRole = AIAgentRoles.NO_ROLE;
            SetAllowedRole(AllowedRoles().ToArray());
        }

        public Entity Entity { get; }
        public AIAgentGoalManager AIAgentGoalManager { get; }
        public AIAgentContext AIAgentContext { get; }
        public IAIAgentStateController AIAgentStateController { get; }
        public AIAgentGoal CurrentGoal { get; private set; }
        public AIAgentRole CurrentRole { get; private set; }
        public IAITeam AITeam { get; private set; }
        public AISquad AISquad { get; private set; }
        public RuntimePatrolRoute PatrolRoute => AIAgentContext.PatrolRouteHelper.RuntimePatrolRoute;
        public RuntimeGuardPoint GuardPoint => AIAgentContext.GuardPointHelper.CurrentGuardPoint?.GuardAndPatrolPoint;
        public IntVector2D GridPosition => Entity.GetAgentGridPosition();
        public List<IAIAgentAction> CurrentPlan { get; private set; } = new List<IAIAgentAction>();
        public IActivityAssessmentContext ActivityAssessmentContext { get; }
        public IAIAgentActivityAssessmentConnectorSource AIAgentActivityAssessmentConnectorSource { get; }

        /// <summary>
        /// Brings the state up to date for the round and records whether the goal of the last
        /// plan is reached by now.
        /// </summary>
        public void ProcessPreTurn(IAITurnResult turnResult, int currentRound)
        {
            turnResult.RoundCount = currentRound;
            AIAgentStateController.PreTurnUpdate(turnResult, currentRound);
            AIAgentContext.PatrolRouteHelper.UpdateAgentPosition(GridPosition);

            var goalState = turnResult.AIPlanExecutorResult.PlanStateResult.GoalStateResult;
            goalState.Goal = CurrentGoal;
            if (CurrentGoal != null)
            {
                CurrentGoal.FeedFromAgentState(AIAgentStateController.AIAgentState);
                goalState.Finished = CurrentGoal.GetDistance() <= 0;
            }
        }

        /// <summary>
        /// Plans for every goal not reached yet, highest priority first, and takes the first plan
        /// whose first action finds an activity. The chosen skill action goes to the turn result;
        /// without one the turn result ends the unit's turn.
        /// </summary>
        public IAITurnResult ProcessTurn(IAITurnResult turnResult)
        {
            turnResult.AITurnProcessingTimings.StartTiming("Processing");
            ActivityAssessmentContext.Refresh();

            var planning = turnResult.AIPlanExecutorResult.PlanningResult;
            var implementation = turnResult.AIPlanExecutorResult.ImplementationResult;
            planning.GlobalPlannerStatistics = mAgentActionPlanner.CompoundRuntimeActionPlannerDebugStatisticsListener;
            List<AIAgentGoal> goals = AIAgentGoalManager.GetGoals().ToList();
            planning.GoalSelectionResult.Goals = goals;
            AIAgentGoal previousGoal = CurrentGoal;
            CurrentGoal = null;
            CurrentPlan = new List<IAIAgentAction>();

            foreach (AIAgentGoal goal in goals)
            {
                var finding = new AIGoalFindingResult { Goal = goal };
                planning.GoalSelectionResult.GoalFindingResults.Add(finding);
                finding.Distance = goal.GetDistance();
                finding.UnmetConditions = goal.AgentGoalValues.Where(a => !goal.AgentStateValues.Any(a.IsSatisfiedBy)).Select(a => (AnAIAgentStateCondition) new AIAgentStateValueToAgentStateCondition(a.Condition)).ToList();
                if (finding.Distance <= 0)
                {
                    // Already reached: nothing to do for this goal.
                    continue;
                }

                finding.Processed = true;
                List<IAIAgentAction> plan = mAgentActionPlanner.SolveForGoal(goal, new ProgressiveAgentPlannerUtilities(this), new DefaultActionPlannerDebugStatisticsListener(), finding.PlannerResult);
                finding.PlanFound = finding.PlannerResult.Solution.Success && plan.Count > 0;
                if (!finding.PlanFound)
                {
                    continue;
                }

                IAIAgentAction firstAction = plan[0];
                AIActivityAssessmentResult assessment = firstAction.GetWeightedActivity(ActivityAssessmentContext, this, mAISkillActionFactory);
                implementation.ActivityAssessmentResult = assessment;
                if (!assessment.Successful)
                {
                    continue;
                }

                CurrentGoal = goal;
                CurrentPlan = plan;
                planning.CurrentGoal = goal;
                planning.CurrentPlan = plan;
                planning.Replanned = previousGoal == null || previousGoal.ID != goal.ID;
                implementation.AssessedAction = firstAction;
                implementation.SkillAction = assessment.ChosenField.SkillAction;
                turnResult.AITurnProcessingTimings.StopTiming("Processing");
                return turnResult;
            }

            implementation.SkillAction = mAISkillActionFactory.CreateEndTurnSkillAction(Entity);
            turnResult.AITurnProcessingTimings.StopTiming("Processing");
            return turnResult;
        }

        /// <summary>
        /// The action that was carried out leaves the plan; the state is kept for the next turn.
        /// </summary>
        public void ProcessPostTurn(IAITurnResult turnResult)
        {
            var lastActionResult = turnResult.AIPlanExecutorResult.PlanStateResult.LastAgentActionResult;
            var executedAction = turnResult.AIPlanExecutorResult.ImplementationResult.AssessedAction;
            lastActionResult.Action = executedAction;
            lastActionResult.LastActionResultStatus = executedAction != null
                ? AIAgentActionResult.AIAgentActionResultStatus.SUCCESS
                : AIAgentActionResult.AIAgentActionResultStatus.FAILURE;
            if (executedAction != null)
            {
                CurrentPlan.Remove(executedAction);
            }
            AIAgentStateController.PostTurnUpdate(turnResult);
        }

        public void SetRole(AIAgentRole role)
        {
            CurrentRole = role;
        }

        /// <summary>
        /// Sets the first of the given roles that the agent's configuration allows (any role, when
        /// it names none); if none fits, the current role stays.
        /// </summary>
        public AIAgentRole SetAllowedRole(params AIAgentRole[] rolesByPriority)
        {
            List<AIAgentRole> allowedRoles = AllowedRoles();
            AIAgentRole role = rolesByPriority.FirstOrDefault(a => allowedRoles.Count == 0 || allowedRoles.Contains(a));
            if (role != null)
            {
                SetRole(role);
            }
            return CurrentRole;
        }

        public void UpdateSquad(int currentRound)
        {
            if (AISquad != null)
            {
                AISquad.Update(currentRound);
            }
        }

        /// <summary>
        /// The events logged after the agent's last REPORTED event, oldest first.
        /// </summary>
        public List<AIAgentRuntimeDataEvent> GetEventsSinceLastReport()
        {
            List<AIAgentRuntimeDataEvent> events = AIAgentContext.AIAgentRuntimeEventDataComponent.RuntimeEvents;
            int lastReport = events.FindLastIndex(a => a.EventType == AIAgentRuntimeDataEventType.REPORTED);
            return events.Skip(lastReport + 1).ToList();
        }

        /// <summary>
        /// The events since the last report, alarms first, then events that carry a hint, the
        /// newest first among equals.
        /// </summary>
        public List<AIAgentRuntimeDataEvent> GetMostImportantEventsSinceLastReport()
        {
            List<AIAgentRuntimeDataEvent> events = GetEventsSinceLastReport();
            events.Reverse();
            return events.OrderBy(a => a.EventType == AIAgentRuntimeDataEventType.ALARMED ? 0 : a.DataHint != AIAgentRuntimeDataHint.NONE ? 1 : 2)
                         .ToList();
        }

        /// <summary>
        /// The skills of the loadout with the entity's current modifications applied.
        /// </summary>
        public List<SkillDefinition> GetAllAvailableSkills()
        {
            var loadout = AIAgentContext.SkillLoadoutComponent;
            if (loadout == null)
            {
                return new List<SkillDefinition>();
            }
            return loadout.AllSkillsAfterOverrides.Count > 0 ? loadout.AllSkillsAfterOverrides.ToList() : loadout.AvailableSkills.ToList();
        }

        public void SetAITeam(IAITeam aiTeam)
        {
            AITeam = aiTeam;
        }

        public void SetAISquad(AISquad aiSquad)
        {
            AISquad = aiSquad;
        }

        /// <summary>
        /// The entity no longer points at this agent, and the guard point it held is free for
        /// other agents again (its progress there is cleared).
        /// </summary>
        public void Dispose()
        {
            AIAgentContext.GuardPointHelper.SetGuardPoint(null);
            AIAgentContext.AIAgentContextDataComponent.AIAgentContext = null;
            CurrentPlan.Clear();
        }

        public override string ToString()
        {
            return string.Format("AIAgent [{0}] Role [{1}]", Entity, CurrentRole);
        }

        private List<AIAgentRole> AllowedRoles()
        {
            var configuration = AIAgentContext.AIBehaviourConfigurationComponent;
            if (configuration == null)
            {
                return new List<AIAgentRole>();
            }
            return configuration.AvailableRoles.Select(AIAgentRoles.GetRoleFromName).Where(a => a != null).ToList();
        }

        private T GetOrCreateComponent<T>() where T : IComponent, new()
        {
            return mGameworld.MetaSystemsContext.EntitySystem.GetOrCreateComponent<T>(Entity);
        }

        /// <summary>
        /// The entity's own components, and the AI data components, which are added when the
        /// entity has none yet (a loaded entity brings its saved ones).
        /// </summary>
        private AIAgentContext CreateAIAgentContext()
        {
            var context = new AIAgentContext
            {
                AIAgent = this,
                GameworldInstance = mGameworld,
                TeamInfoComponent = mGameworld.EnvironmentEntity.GetComponent<TeamInfoComponent>(),
                StatusValueContainer = Entity.GetComponent<StatusValueContainer>(),
                AwarenessStateComponent = Entity.GetComponent<AwarenessStateComponent>(),
                TeamComponent = Entity.GetComponent<TeamComponent>(),
                DetectionComponent = Entity.GetComponent<DetectionComponent>(),
                AIBehaviourConfigurationComponent = Entity.GetComponent<AIBehaviourConfigurationComponent>(),
                CurrentSelectedItemComponent = Entity.GetComponent<CurrentSelectedItemComponent>(),
                SlotsComponent = Entity.GetComponent<SlotsComponent>(),
                HearingComponent = Entity.GetComponent<HearingComponent>(),
                PositionComponent = Entity.GetComponent<IPositionComponent>(),
                SkillLoadoutComponent = Entity.GetComponent<SkillLoadoutComponent>(),
                StanceStateComponent = Entity.GetComponent<StanceStateComponent>(),
                ConsciousnessStateComponent = Entity.GetComponent<ConsciousnessStateComponent>(),
                AIAgentGoalComponents = () => Entity.GetComponents<AIAgentGoalComponent>().ToArray(),
                AIAgentContextDataComponent = GetOrCreateComponent<AIAgentContextDataComponent>(),
                AIAgentRuntimeEventDataComponent = GetOrCreateComponent<AIAgentRuntimeEventDataComponent>(),
                AIAgentTurnDebugDataComponent = GetOrCreateComponent<AIAgentTurnDebugDataComponent>(),
                AIAgentGuardPointDataComponent = GetOrCreateComponent<AIAgentGuardPointDataComponent>(),
                AIAgentPatrolRouteDataComponent = GetOrCreateComponent<AIAgentPatrolRouteDataComponent>(),
                AIAgentPerceptionMemoryDataComponent = GetOrCreateComponent<AIAgentPerceptionMemoryDataComponent>(),
                AIAgentContinuousStateValueDataComponent = GetOrCreateComponent<AIAgentContinuousStateValueDataComponent>(),
            };
            context.AIAgentContextDataComponent.AIAgentContext = context;
            return context;
        }
    }
}
