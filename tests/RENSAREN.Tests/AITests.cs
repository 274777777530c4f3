/*
 * Tests of the enemy AI, each built on a small world made by hand: an EntitySystem and a
 * GameworldInstance holding only the parts that test needs, with agents made through NewAgent.
 * Each fact sets up its state, calls one member of the AI code and checks the outcome. Nothing is
 * shared between facts except HearingListener.Heard, which is static and so is cleared at the
 * start of the fact that uses it. The helpers NewTeamMemory and Add build the team memory and its
 * points of interest for the first two facts.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders;
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Planner;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.RuntimeDataEvents;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.ArtificalIntelligence.QUATAZA.ActivityAssessments.RoleModifier;
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad.Commands;
using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay;
using Dalvevio.ArtificalIntelligence.QUATAZA.MetaGameplay.Behavior;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.ArtificalIntelligence.QUATAZA.Roles;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// Rules of the enemy AI that its team memory and its assessments rest on: which point of
    /// interest an agent is sent to, when the team forgets a point, and how a role changes the
    /// weight of an assessment.
    /// </summary>
    public class AITests
    {
        /// <summary>
        /// Passes null for the manager's first two arguments and returns through saved the data
        /// component it was given, so a test can check the saved data next to the live list.
        /// </summary>
        private static PointOfInterestManagement NewTeamMemory(out AITeamPointsOfInterestDataComponent saved)
        {
            saved = new AITeamPointsOfInterestDataComponent();
            return new PointOfInterestManagement(null, null, saved);
        }

        /// <summary>
        /// Places the point at (x, 0), so its distance from the origin (0, 0) is just x. A non-null
        /// assignee marks the point as taken.
        /// </summary>
        private static PointOfInterest Add(PointOfInterestManagement pois, int x, int round, Entity assignee = null)
        {
            var poi = pois.AddPointOfInterest(new List<Entity>(), new IntVector2D(x, 0), PointOfInterestType.ALL, round, null, null, null);
            poi.AssignedAgent = assignee;
            return poi;
        }

        [Fact]
        public void AnAgentIsSentToTheNearestFreePointOfInterestWithinRange()
        {
            var pois = NewTeamMemory(out _);
            // The three points lie at distances 2, 3 and 10 from the origin: the one at 2 is taken
            // by entity 7, the one at 3 is free, and the one at 10 is beyond the range of 5.
            var taken = Add(pois, 2, 1, new Entity(7));
            var free = Add(pois, 3, 1);
            Add(pois, 10, 1);
            var origin = new IntVector2D(0, 0);

            // The plain lookup ignores assignment, so the taken point at 2 wins. The free lookup
            // skips it and returns the point at 3.
            Assert.Same(taken, pois.GetClosestPointOfInterest(origin, 5f));
            Assert.Same(free, pois.GetClosestPointOfInterestFree(origin, 5f));
            // Only the nearest free point is tried against the range; it lies beyond 2.
            Assert.Null(pois.GetClosestPointOfInterestFree(origin, 2f));
        }

        [Fact]
        public void TheTeamForgetsPointsOfInterestOlderThanTheMaximumAgeAlsoInItsSavedData()
        {
            // The manager writes into saved, so the assertion after the clear checks the saved
            // data as well as the live list.
            var pois = NewTeamMemory(out var saved);
            Add(pois, 1, 1);
            var recent = Add(pois, 2, 4);

            // With the arguments 6 and 2, the point noted in round 1 is dropped and the one noted
            // in round 4 stays.
            pois.ClearPointsOInterestOlderThan(6, 2);

            Assert.Equal(new[] { recent }, pois.PointsOfInterest);
            Assert.Single(saved.PointsOfInterest);
        }

        /// <summary>
        /// For a base weight of 3 and a modifier value of 2: the factor modifier multiplies (3 × 2
        /// = 6), the value modifier adds (3 + 2 = 5) and the override replaces the weight with 2.
        /// </summary>
        [Theory]
        [InlineData("factor", 6f)]
        [InlineData("value", 5f)]
        [InlineData("override", 2f)]
        public void ARoleModifierChangesTheWeightOfAnAssessment(string kind, float expected)
        {
            var role = AIAgentRoles.Flanker;
            // The kind string picks the modifier type. The cast on the last branch gives the
            // nested conditional a common base type.
            AnActivityAssessmentRoleModifier modifier = kind == "factor" ? new ActivityAssessmentRoleFactorModifier(role, 2f)
                : kind == "value" ? new ActivityAssessmentRoleValueModifier(role, 2f)
                : (AnActivityAssessmentRoleModifier)new ActivityAssessmentRoleOverrideModifier(role, 2f);

            Assert.Equal(expected, modifier.Apply(3f));
        }

        /// <summary>
        /// Every call makes a fresh EntitySystem, so agents from different facts share no entities.
        /// The world holds that system and environment entity 0. The agent gets a new entity from
        /// it, its own planner and null for the last two arguments.
        /// </summary>
        private static AIAgent NewAgent()
        {
            var entitySystem = new EntitySystem();
            var gameworld = new GameworldInstance { MetaSystemsContext = new MetaSystemsContext { EntitySystem = entitySystem }, EnvironmentEntity = new Entity(0) };
            return new AIAgent(entitySystem.CreateEntity(), gameworld, new AgentActionPlanner(), null, null);
        }

        [Fact]
        public void ThePlannerChoosesTheCheapestActionWhoseEffectReachesTheGoal()
        {
            var agent = NewAgent();
            agent.SetRole(AIAgentRoles.Civilian);
            // The goal, with id 1 and for this agent, asks that AuthorityClose equals 1.
            var goal = new AIAgentGoalBuilder(1, agent).WithGoalValue(AIAgentStateValueDefinitions.AuthorityClose == 1f).Build();
            var result = new AIActionPlannerResult();

            // A separate planner solves the goal. Its return value is the sequence of actions, and
            // result records whether a solution was found.
            var plan = new AgentActionPlanner().SolveForGoal(goal, new ProgressiveAgentPlannerUtilities(agent), new DefaultActionPlannerDebugStatisticsListener(), result);

            // Walking and running both bring the authority close; running costs less.
            Assert.True(result.Solution.Success);
            // The plan holds exactly one action, and it is running rather than walking.
            Assert.Equal(new[] { "RunToAuthority" }, plan.Select(a => a.Name));
        }

        [Fact]
        public void AnAgentOnASinglePointLoopStartsThatPointAgainWhenItIsDone()
        {
            var agent = NewAgent();
            // P1 sits at the origin facing +x, is executed once and has a maximum distance of 2.
            var point = new PatrolPointDefinition { ID = "P1", Position = new IntVector2D(0, 0), ViewDirection = new IntVector2D(1, 0),
                ExecutionCount = 1, MaximumDistance = 2f };
            // The point is its own successor, so the route loops on a single point.
            point.NextPatrolPointDefintion = point;
            var patrol = agent.AIAgentContext.PatrolRouteHelper;
            patrol.SetPatrolRoute(new RuntimePatrolRoute(new PatrolRouteDefinition { ID = "Loop", PatrolPointDefinitions = { point } }));
            // The agent stands on the point, so this update makes P1 current. ActivitiesExecuted
            // then marks it done.
            patrol.UpdateAgentPosition(new IntVector2D(0, 0));
            patrol.CurrentPatrolPoint.ActivitiesExecuted();

            // This second update, made while the point is done, is the step under test.
            patrol.UpdateAgentPosition(new IntVector2D(0, 0));

            // The point follows itself, so it starts over instead of staying done.
            Assert.False(patrol.CurrentPatrolPoint.Finished());
            Assert.Equal("P1", agent.AIAgentContext.AIAgentPatrolRouteDataComponent.CurrentPatrolPointID);
        }

        [Fact]
        public void TheAdapterBuilderKeepsOneAssessmentPerTypeWithTheMandatoryOnesFirst()
        {
            // Cover is added with weight 1, enemy avoidance with weight 2 as mandatory, then cover
            // again with weight 5.
            var definition = new AIAgentActionDefinitionBuilder().WithName("Test").BeginAssessments()
                .WithCoverAgainstEnemies(1f).WithEnemyAvoidance(2f, mandatory: true).WithCoverAgainstEnemies(5f)
                .BuildReachablePositionsActivityAssessmentAdapter(false).Build();

            var assessments = definition.AssessmentAdapter.ActivityAssessments;

            // Only one entry per type remains. The mandatory avoidance comes first, and the cover
            // entry kept is the later one, with weight 5.
            Assert.Equal(2, assessments.Count);
            Assert.IsType<EnemyAvoidanceActivityAssessment>(assessments[0]);
            Assert.Equal(5f, assessments.OfType<CoverAgainstEnemiesActivityAssessment>().Single().Weight);
        }

        [Fact]
        public void AnAlarmedCompoundCommanderWhoseOnlySquadAlreadyAttacksEndsItsTurn()
        {
            var agent = NewAgent();
            var gameworld = (GameworldInstance)agent.AIAgentContext.GameworldInstance;
            // The area of interest controller is built from a level named Compound, with null for
            // its other arguments.
            gameworld.AreaOfInterestController = new AreaOfInterestController(null, new LevelData("Compound"), null, null);
            var entitySystem = gameworld.MetaSystemsContext.EntitySystem;
            // The commander entity counts as having updated before and has its alarm raised, so
            // this update is not its first.
            entitySystem.Register(entitySystem.CreateEntity(), new CommanderTeamReferenceComponent(),
                new AnAITeamCommanderRuntimeDataComponent { HasUpdatedBefore = true }, new CompoundCommanderRuntimeDataComponent { Alarm = true });
            var team = new AITeam(gameworld, new TeamBuilder().SetAIControlled(true).Build(), new XORShiftRandomNumberGenerator());
            // The agent's squad info names Alpha with an empty list. After AddAIAgent, the team
            // therefore has exactly one squad, which Single() takes.
            agent.AIAgentContext.AIBehaviourConfigurationComponent = new AIBehaviourConfigurationComponent { SquadInfo = SquadSpawnInfo.Create("Alpha", new List<string>()) };
            team.AddAIAgent(agent);
            var squad = team.GetSquads().Single();
            // The squad's only order before the update is Attack.
            squad.SetCommand(new AISquadCommand_Attack(null, 0f));
            var commander = new CompoundCommander(agent, team, gameworld, new XORShiftRandomNumberGenerator());

            commander.Update(1);

            // No other squad is left to send, so the attacking one keeps its order.
            Assert.Equal(AISquadCommandType.Attack, squad.CurrentCommand.CommandType);
        }

        [Fact]
        public void TheCommanderHearsTheAlarmsSinceTheAgentsLastReportFirst()
        {
            var agent = NewAgent();
            var events = agent.AIAgentContext.AIAgentRuntimeEventDataComponent;
            // The order is: an alarm from damage, the report, a promotion to commander, then an
            // alarm from smoke.
            events.AddRuntimeDataEvent(AIAgentRuntimeDataEventType.ALARMED.WithHint(AIAgentRuntimeDataHint.DAMAGE_TAKEN));
            events.AddRuntimeDataEvent(AIAgentRuntimeDataEventType.REPORTED);
            events.AddRuntimeDataEvent(AIAgentRuntimeDataEventType.PROMOTED.WithHint(AIAgentRuntimeDataHint.COMMANDER));
            events.AddRuntimeDataEvent(AIAgentRuntimeDataEventType.ALARMED.WithHint(AIAgentRuntimeDataHint.SMOKE));

            // Only the events after REPORTED come back, and the smoke alarm comes ahead of the
            // promotion even though it was added after it.
            Assert.Equal(new[] { AIAgentRuntimeDataHint.SMOKE, AIAgentRuntimeDataHint.COMMANDER },
                agent.GetMostImportantEventsSinceLastReport().Select(a => a.DataHint));
        }

        private sealed class HearingListener : ASkillExecutionListener
        {
            /// <summary>
            /// Heard is static, so it holds entries across instances and facts until it is cleared.
            /// </summary>
            public static readonly List<Entity> Heard = new List<Entity>();
            /// <summary>
            /// The listener records its own Entity, not the one in the event, so each entry shows
            /// which target's listener heard the death.
            /// </summary>
            public override void OnEntityDied(EntityDiedEvent eventData) { Heard.Add(Entity); }
        }

        // A skill that adds its listener to two targets: each target keeps a listener of its own,
        // so a death is heard once for each of them.
        [Fact]
        public void EveryTargetOfAnActivityGetsItsOwnSkillExecutionListener()
        {
            // Clears what earlier runs left in the static list.
            HearingListener.Heard.Clear();
            var gameworld = new GameworldInstance { VisualizationPublisher = new VisualizationPublisher() };
            var listeners = new SkillExecutionSystem(gameworld);
            gameworld.SkillExecutionSystem = listeners;
            // Both targets are given the same listener with Id 4 through this one calculation.
            var calculation = new AddSkillExecutionListenerCalculation { Listener = new HearingListener { Id = 4 } };
            Entity first = new Entity(1), second = new Entity(2);
            var results = new CalculationResultQueueBuilder(first);
            var activity = new ActivityParametersBuilder().WithSource(first).WithCalculationResultBuilder(results).Build();
            // The calculation is applied first to first and then to second. The assertion below
            // relies on this order.
            calculation.ApplyTo(new EntityCalculationParameters(first, activity));
            calculation.ApplyTo(new EntityCalculationParameters(second, activity));
            // The queued results are built and applied to the world, with null as the first
            // argument.
            results.Build().ApplyLogicStateChanges(null, gameworld);

            // One death event for first is sent, and it reaches both targets' listeners.
            listeners.On(new EntityDiedEvent { Entity = first });

            // Listeners are told in reverse order of registration.
            Assert.Equal(new[] { second, first }, HearingListener.Heard);
        }

        [Fact]
        public void ARebelsDelayLoadedWhileItCountsDownStillEnds()
        {
            var entitySystem = new EntitySystem();
            // The graph node Camp exists so that the rebel's graph position, also Camp, refers to
            // a real node.
            entitySystem.Register(entitySystem.CreateEntity(), new GraphNodeComponent { Id = "Camp" });
            var rebel = entitySystem.CreateEntity();
            entitySystem.Register(rebel, new NodeGraphPositionComponent { NodeId = "Camp" });
            // As loaded from a savegame one turn into a two-turn delay.
            var delay = new AIMetaAgentDelayingRebelBehaviorComponent { TurnDelay = 2, TurnDelayReamining = 1 };
            // The delay component is added through the IComponent type argument.
            entitySystem.AddComponent<IComponent>(rebel, delay);
            var gameworld = new GameworldInstance { MetaSystemsContext = new MetaSystemsContext { EntitySystem = entitySystem,
                NodeGraphSystem = new NodeGraphSystem(entitySystem, new NodeGraph(entitySystem)) } };
            // The fake factory answers CreateMetaEndTurnSkillAction with this fake action.
            var endTurn = ClientCommandsTests.Fake<IAISkillAction>.Create().Object;
            var actions = ClientCommandsTests.Fake<IAIMetaSkillActionFactory>.Create();
            actions.Answers[nameof(IAIMetaSkillActionFactory.CreateMetaEndTurnSkillAction)] = a => endTurn;
            var agent = new AIMetaGameplayAgent(rebel, actions.Object, gameworld, new XORShiftRandomNumberGenerator());

            // Two turns pass, each with a null argument.
            agent.ProcessTurn(null);
            agent.ProcessTurn(null);

            // The delay, loaded with one turn of its two remaining, counts as finished after the
            // two turns.
            Assert.True(delay.DelayFinished);
        }
    }
}
