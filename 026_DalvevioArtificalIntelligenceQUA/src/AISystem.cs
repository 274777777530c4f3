/*
 * Keeps one AI agent per AI-controlled entity and keeps team membership in step with spawn, death,
 * despawn, carry, control and team-change events. On a team's turn it picks the acting agent,
 * plans on a BackgroundThread that gathers visualization items, and then queues
 * FinishTurnProcessing through the visualization publisher to present and execute the chosen skill
 * action. If anything fails, it ends the agent's turn instead. The shared state is
 * mControlledAgentsLookup, mCurrentTeam and mAIWorkerThread. PrepareStartTurn must set
 * mCurrentTeam before the queued ProcessTurn and the worker read it, and only one worker job may
 * be in flight at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.ActionDefinitions;
using Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.Goals;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Results;
using Dalvevio.ArtificalIntelligence.QUATAZA.SkillActions;
using Dalvevio.ArtificalIntelligence.QUATAZA.Threading;
using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.ArtificialIntelligence;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA
{
    public class AISystem 
        : IAISystem, IGameworldPresentationSystem, ITurnPhaseListener, IEventSystemInterest
        , IEventListener<Dalvevio.RENSAREN.ServerClientCommons.Events.EntityDiedEvent>, IEventListener<ComponentAddedEvent<CarriedEntityComponent>>
        , IEventListener<ComponentRemovedEvent>, IEventListener<EntityDespawnedEvent>, IEventListener<EntityRespawnedEvent>
        , IEventListener<EntitySpawnedEvent>, IEventListener<EntityTeamChangedEvent>
    {
        /// <summary>
        /// Static, so it applies to every AISystem instance; when true, DebugVisualization draws an
        /// agent-turn marker at the agent's start position after each planned turn.
        /// </summary>
        public static bool Debugging { get; set; }
        /// <summary>
        /// Static switch for the Info-level logs in ProcessTurn, OnWorkerThreadProgress and
        /// FinishTurnProcessing; warnings and errors are logged whatever its value.
        /// </summary>
        public static bool InfoLogging { get; set; }
        
        // cool little hack to avoid multithreading
        // also great debugging opportunity for stepthrough ^^
        public static bool Threading { get; set; } = true;

        /// <summary>
        /// Maps a game Team to its IAITeam. The indexer is used directly in PrepareStartTurn,
        /// ProcessTurn, ThreadedProcessTurn and AddAIAgent, while ChangeAIAgentTeam uses
        /// TryGetValue and does nothing when the target team has no AI team.
        /// </summary>
        public IAITeamRepository TeamRepository { get; }

        private readonly IAIAgentFactory mAIAgentFactory;
        private readonly Dalvevio.ArtificalIntelligence.QUATAZA.Results.IAITurnResultFactory mAITurnResultFactory;
        
        /// <summary>
        /// Holds at most one agent per entity, because AddAIAgent skips entities already present.
        /// Entries are removed only by RemoveAgent, which also destroys the agent.
        /// </summary>
        private readonly Dictionary<Entity, IAIAgent> mControlledAgentsLookup = new Dictionary<Entity, IAIAgent>();
        private readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Non-null while a turn job is in flight. ProcessTurn refuses to start another while it is
        /// set, and each branch of FinishTurnProcessing clears it again.
        /// </summary>
        private Dalvevio.ArtificalIntelligence.QUATAZA.Threading.BackgroundThread mAIWorkerThread;
        /// <summary>
        /// Set by PrepareStartTurn and read by ProcessTurn on the gameworld side and by
        /// ThreadedProcessTurn on the worker.
        /// </summary>
        private Team mCurrentTeam;

        public AISystem(IAIAgentFactory aiAgentFactory, IAITeamRepository aiTeams, Dalvevio.ArtificalIntelligence.QUATAZA.Results.IAITurnResultFactory aiTurnResultFactory, IGameworldInstance gameworldInstance)
        {
            mAITurnResultFactory = aiTurnResultFactory;
            TeamRepository = aiTeams;
            mAIAgentFactory = aiAgentFactory;
            mGameworldInstance = gameworldInstance;
            
            // instantiate dictionaries and calculated properties to avoid thread clashes on first use.
            AIAgentActionDefinitions.AllActions();
            AIAgentGoals.GetGoal(GameLogicIDs.AIGoals.TestGoal2, 0, new VerificationDummyAgent());
        }

        public void StartGameworld()
        {
        }

        /// <summary>
        /// Entities without a ControlComponent are ignored. Losing AI control removes and destroys
        /// the agent, and gaining it creates one through the TeamComponent.
        /// </summary>
        public void OnControlStatusChanged(Entity entity)
        {
            if (!entity.TryGetComponent(out ControlComponent controlComponent))
                return;
            
            if(controlComponent.IsAIControlled)
                AddAIAgent(entity);
            else
                RemoveAgent(entity);
        }
        public void VisualizeSkillResult(VisualizationUnit visualizationUnit)
        {
        }

        /// <summary>
        /// The pre-turn team update runs only when the turn group changes to a non-null Team. For
        /// example, two StartTurnEvents in a row for the same team update it once. A group that is
        /// not a Team sets mCurrentTeam to null, so the next Team turn counts as a change and is
        /// updated.
        /// </summary>
        public void PrepareStartTurn(StartTurnEvent @event)
        {
            var previousTeam = mCurrentTeam;
            mCurrentTeam = @event.Group as Team;

            if (previousTeam != mCurrentTeam && mCurrentTeam != null)
            {
                // CurrentRound is stored as a status value and cast to int, so any fraction is
                // dropped.
                var turnOrderNumber = (int) mGameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>()[GameLogicIDs.GameworldStatusValues.CurrentRound].Value;
                IAITeam aiTeam = TeamRepository[mCurrentTeam];
                using (new VisualizationUnitPublisher(mGameworldInstance))
                    aiTeam.Update(turnOrderNumber, isPreTurnUpdate:true);
            }
        }

        public void StartTurn(StartTurnEvent @event)
        {
            // ProcessTurn does not run here. It is wrapped in a visualization item and runs when
            // the publisher processes that item, which keeps it in order after anything published
            // before it.
            mGameworldInstance.VisualizationPublisher.Publish(new ActionAsVisualizationItem(() => ProcessTurn(@event, continueTurn:false)));
        }

        public void ContinueTurn(ContinueTurnEvent @event)
        {
            mGameworldInstance.VisualizationPublisher.Publish(new ActionAsVisualizationItem(() => 
                ProcessTurn(@event, continueTurn:true)));
        }

        public void EndTurn(EndTurnEvent @event)
        {
        }
        
        /// <summary>
        /// A carried entity loses its agent, and On(ComponentRemovedEvent) recreates one when the
        /// CarriedEntityComponent is removed again.
        /// </summary>
        public void On(ComponentAddedEvent<CarriedEntityComponent> eventData)
        {
            CheckRemoveAgent(eventData.Entity);
        }

        public void On(ComponentRemovedEvent eventData)
        {
            // The event is not generic, so only removals of a CarriedEntityComponent are acted on;
            // AddAIAgent still checks that the entity is alive, AI-controlled and on a team.
            if (eventData.Component is CarriedEntityComponent)
                AddAIAgent(eventData.Entity);
        }

        public void On(EntityDespawnedEvent eventData)
        {
            CheckRemoveAgent(eventData.Entity);
        }

        /// <summary>
        /// The agent and its team are captured before CheckRemoveAgent. RemoveAgent drops the
        /// entity from the lookup and the agent from every team, so looking the team up afterwards
        /// would find nothing for OnAgentDied.
        /// </summary>
        public void On(Dalvevio.RENSAREN.ServerClientCommons.Events.EntityDiedEvent eventData)
        {
            IAIAgent deadAgent = null;
            IAITeam team = null;
            var found = mControlledAgentsLookup.ContainsKey(eventData.Entity);
            if (found)
            {
                deadAgent = mControlledAgentsLookup[eventData.Entity];
                team = TeamRepository.FirstOrDefault(a => a.Contains(deadAgent));
            }
            
            CheckRemoveAgent(eventData.Entity);

            if (found && team != null)
            {
                team.OnAgentDied(deadAgent);
            }
        }

        public void On(EntityRespawnedEvent eventData)
        {
            AddAIAgent(eventData.Entity);
        }

        /// <summary>
        /// Spawned entities without a TeamComponent get no agent.
        /// </summary>
        public void On(EntitySpawnedEvent eventData)
        {
            var entity = eventData.Entity;
            if (entity.TryGetComponent(out TeamComponent team))            
                AddAIAgent(entity, team.Team);
        }

        /// <summary>
        /// Same branching as ChangeTeam: a known agent is moved, an unknown entity is added only if
        /// it has an AIBehaviourConfigurationComponent, and an entity that is not AI-controlled
        /// loses its agent.
        /// </summary>
        public void On(EntityTeamChangedEvent eventData)
        {
            var entity = eventData.Entity;

            if (!entity.IsAIControlled())
            {
                CheckRemoveAgent(entity);
                return;
            }
            
            var newTeam = eventData.TeamNew;
            IAIAgent agent;

            if (mControlledAgentsLookup.TryGetValue(entity, out agent))
                ChangeAIAgentTeam(agent, newTeam);
            else if (entity.HasComponent<AIBehaviourConfigurationComponent>())
                AddAIAgent(entity, newTeam);
        }

        public void ChangeTeam(Entity entity, Team targetTeam)
        {
            if (entity.IsAIControlled())
            {
                IAIAgent aiAgent;
                if (mControlledAgentsLookup.TryGetValue(entity, out aiAgent))
                    ChangeAIAgentTeam(aiAgent, targetTeam);
                else if (entity.HasComponent<AIBehaviourConfigurationComponent>())
                    AddAIAgent(entity, targetTeam);
            }
            else
            {
                CheckRemoveAgent(entity);
            }
        }

        /// <summary>
        /// Removes the agent from the first team containing it, then adds it to the target's AI
        /// team. If the target has no AI team, the agent is in no team but stays in
        /// mControlledAgentsLookup.
        /// </summary>
        private void ChangeAIAgentTeam(IAIAgent aiAgent, Team targetTeam)
        {
            var currentAITeam = TeamRepository.FirstOrDefault(a => a.Contains(aiAgent));

            if (currentAITeam != null)
                currentAITeam.RemoveAIAgent(aiAgent);

            IAITeam targetAITeam = null;
            if (TeamRepository.TryGetValue(targetTeam, out targetAITeam))
                targetAITeam.AddAIAgent(aiAgent);
        }

        private IAITurnResult CreateNewTurnResult(IAIAgent agent, int currentRound)
        {
            return mAITurnResultFactory.Create(agent, currentRound);
        }

        /// <summary>
        /// Runs on the gameworld side via the queued visualization item. It validates the turn,
        /// picks one acting agent, and hands a context to the worker thread, returning early with
        /// no job started for empty teams, all-player teams or no acting agent.
        /// </summary>
        private void ProcessTurn(ATurnEvent turnEvent, bool continueTurn)
        {
            if (!turnEvent.ActivatableTeamMembers.Any())
            {
                Logger.Debug.Warning("Trying to process Turn for empty Team {0}", turnEvent.Group);
                return;
            }
            
            // The team counts as AI-run if at least one activatable member is AI-controlled;
            // otherwise the turn is left to the player.
            if (!turnEvent.ActivatableTeamMembers.Any(a => a.IsAIControlled()))
            {
                // player controlled team
                return;
            }

            // Only members that already have an agent in the lookup are offered to the team's
            // GetActingAgent.
            var AIAgents = turnEvent.ActivatableTeamMembers.Where(a => mControlledAgentsLookup.ContainsKey(a)).Select(a => mControlledAgentsLookup[a]).ToList();
            var actingAgent = TeamRepository[mCurrentTeam].GetActingAgent(AIAgents);
            
            if(actingAgent == null)
            {
                Logger.Debug.Warning("AISystem.ProcessTurn(): Unable to determine acting agent!");
                return;
            }
            
            if (InfoLogging)
                Logger.Debug.Info($"AISystem.ProcessTurn(): [AI] Starting AI turn for Entity '{actingAgent.Entity.Id}'");
            var currentRound = (int) mGameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>()[GameLogicIDs.GameworldStatusValues.CurrentRound].Value;
            var aiTurnResult = CreateNewTurnResult(actingAgent, currentRound);

            // While a previous job is still in flight, this request is dropped with a warning and
            // no job starts.
            if (mAIWorkerThread != null)
            {
                Logger.Debug.Warning("AIController.ProcessTurn(): Trying to Start a new AI thread before the last one finished!");
                return;
            }

            // With Threading off, DebugInMainThread is set so the job can be stepped through in
            // the calling thread. The same result and progress callbacks are wired either way.
            mAIWorkerThread = new BackgroundThread
            {
                ResultAction = this.OnWorkerThreadJoined, 
                ProgressChangedAction = this.OnWorkerThreadProgress,
                DebugInMainThread = !Threading
            };
                
            // The context carries everything the worker needs: agent, round and turn result.
            // FinishTurnProcessing later reads these same objects back from it.
            var context = new AITurnThreadContext { 
                ActingAgent = actingAgent
                , CurrentRound = currentRound
                , TurnResult = aiTurnResult
            };
            mAIWorkerThread.Run(this.ThreadedProcessTurn, context);
        }

        private void OnWorkerThreadProgress(int percentage, IBackgroundThreadContext backgroundThreadContext)
        {
            var context = backgroundThreadContext as AITurnThreadContext;
            string agentText = context != null ? context.ActingAgent.Entity.ToString() : "unknown Entity";
            
            if (InfoLogging)
                Logger.Debug.Info($"AIController.OnWorkerThreadProgress(): {agentText} @ {percentage}%");
        }

        /// <summary>
        /// Worker body. Team and squad updates, pre-turn processing, planning and debug drawing run
        /// inside a VisualizationUnitCollector, and the collected VisualizationUnit becomes the
        /// job's result. OnWorkerThreadJoined and FinishTurnProcessing later apply that result.
        /// </summary>
        private object ThreadedProcessTurn(IBackgroundThreadContext backgroundThreadContext, Action<int> reportProgressFunction)
        {
            reportProgressFunction(0);

            var context = backgroundThreadContext as AITurnThreadContext;
            // The type is checked before any context member is read, so a wrong context ends in
            // this exception rather than a null dereference.
            if (!(backgroundThreadContext is AITurnThreadContext))
            {
                Logger.Debug.Error("AIController.OnWorkerThreadJoined(): AI Thread Context is null!");
                throw new Exception("AIController.OnWorkerThreadJoined(): AI Thread Context is null!");
            }
                

            var currentRound = context.CurrentRound;
            var agent = context.ActingAgent;
            var turnResult = context.TurnResult;

            VisualizationUnit visualizationUnit;
            using (var visualisationUnitCollector = new VisualizationUnitCollector(mGameworldInstance))
            {
                // Reads mCurrentTeam from the worker, so it relies on PrepareStartTurn not
                // changing it while a job runs.
                TeamRepository[mCurrentTeam].Update(currentRound, false);
                agent.UpdateSquad(currentRound); // always updates the Agents own Squad

                // apply pre-turn results
                turnResult.AITurnProcessingTimings.StartTiming("TotaTiming");
                // TotaTiming is started here and paused after planning. FinishTurnProcessing
                // resumes and stops it around post-turn work, so the total excludes the wait
                // between the worker finishing and the queued item running.
                agent.ProcessPreTurn(turnResult, currentRound);

                // pre-process Agents
                turnResult.GetLastKnownPositions();

                // start processing turn
                turnResult = agent.ProcessTurn(turnResult);

                // finalize combat turn result processing timings calculation
                turnResult.AITurnProcessingTimings.PauseTiming("TotaTiming");

                // save updated DebugDataComponent
                agent.SaveTurnResultToDebugDataComponent(turnResult);

                // debugVisualisation
                DebugVisualization(turnResult);
                
                // fetch Result (any CreatedVisualization Items)
                visualizationUnit = visualisationUnitCollector.FetchResult();
            }
            
            reportProgressFunction(100);
            return visualizationUnit;
        }

        private void DebugVisualization(IAITurnResult turnResult)
        {
            if (Debugging)
            {
                // The position recorded at the start of the agent's turn, converted to 2D, is
                // where the debug marker is placed.
                Vector2D pos = turnResult.AgentDataResult.AgentDataAtTurnStart.Position.ToVector2D();
                mGameworldInstance.VisualizationItemFactory.AIAgentTurnVisualization(turnResult.AgentDataResult.Agent, pos);
            }
        }

        /// <summary>
        /// Result callback of the worker. It does not apply the result itself but queues
        /// FinishTurnProcessing as a visualization item, so logic changes happen on the gameworld
        /// side.
        /// </summary>
        private void OnWorkerThreadJoined(BackgroundThreadResult backgroundThreadResult)
        {
            // A null worker reference here means the job was cleared before its result arrived, so
            // the result is refused with an exception.
            if (mAIWorkerThread == null)
            {
                Logger.Debug.Error("AIController.OnWorkerThreadJoined(): AI thread was reset before it was finished!");
                throw new Exception("AIController.OnWorkerThreadJoined(): AI thread was reset before it was finished!");
            }

            var context = backgroundThreadResult.BackgroundThreadArguments.Context as AITurnThreadContext;
            if (context == null)
            {
                Logger.Debug.Error("AIController.OnWorkerThreadJoined(): AI Thread Context is null!");
                throw new Exception("AIController.OnWorkerThreadJoined(): AI Thread Context is null!");
            }

            
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                // publish a VisualisationItem to apply the results calced in the thread - needs to be in the gameworld thread
                ActionAsVisualizationItem vizItem = new ActionAsVisualizationItem(() => FinishTurnProcessing(backgroundThreadResult, context));
                mGameworldInstance.VisualizationPublisher.Publish(vizItem);
            }
        }

        /// <summary>
        /// Applies a finished job. It presents the collected visualization unit, executes the
        /// planned skill action and runs post-turn processing. A worker failure or any exception in
        /// the try block clears mAIWorkerThread and executes an end-turn skill, so the agent's turn
        /// is closed rather than left hanging.
        /// </summary>
        private void FinishTurnProcessing(BackgroundThreadResult backgroundThreadResult, AITurnThreadContext aiTurnThreadContext)
        {
            var currentRound = aiTurnThreadContext.CurrentRound;
            var agent = aiTurnThreadContext.ActingAgent;
            var turnResult = aiTurnThreadContext.TurnResult;
            
            // Created before the checks so that both failure branches can end the acting entity's
            // turn.
            var endTurnSkill = mAIAgentFactory.AISkillActionFactory.CreateEndTurnSkillAction(agent.Entity, false); 

            if (!backgroundThreadResult.Success)
            {
                Logger.Debug.Error($"AIController.FinishTurnProcessing(): There was an error in the AI thread:\n{backgroundThreadResult.Exception}");
                mAIWorkerThread = null;
                endTurnSkill.Execute();
                return;
            }

            try
            {
                // get the Result
                var visualizationUnit = backgroundThreadResult.Result as VisualizationUnit;
                if (visualizationUnit == null)
                    throw new Exception("AIController.FinishTurnProcessing(): Result was not a VisualizationUnit");
                
                // present results (this has to happen in the gameworld thread, because it changes logic data)
                mGameworldInstance.GameworldPresentationSystem.VisualizeSkillResult(visualizationUnit);
                
                // execute
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    // execute the AISkillAction
                    turnResult.AITurnProcessingTimings.StartTiming("Execution");
                    // Runs the single skill action the plan chose. A missing result anywhere in
                    // this chain throws and falls into the catch below, which ends the turn.
                    turnResult.AIPlanExecutorResult.ImplementationResult.SkillAction.Execute();
                    turnResult.AITurnProcessingTimings.StopTiming("Execution");

                    // now apply post turn results
                    turnResult.AITurnProcessingTimings.ResumeTiming("TotaTiming");
                    agent.ProcessPostTurn(turnResult);
                    turnResult.AITurnProcessingTimings.StopTiming("TotaTiming");
                }

                // print to console
                var timings = turnResult.AITurnProcessingTimings;
                if (InfoLogging)
                    Logger.Debug.Info($"AIController.FinishTurnProcessing(): Processing Timing For {agent.Entity} Total/Processing/Execution: {timings.GetTiming("TotaTiming")}/{timings.GetTiming("Processing")}/{timings.GetTiming("Execution")}ms\nDetails:\n{timings}");
                // Cleared only after execution and post-turn work, so ProcessTurn cannot start the
                // next job while this turn is still being applied.
                mAIWorkerThread = null;
            }
            catch (Exception e)
            {
                Logger.Debug.Error($"AIController.FinishTurnProcessing(): Exception was thrown: {e}");
                mAIWorkerThread = null;
                endTurnSkill.Execute();
            }
        }
        
        /// <summary>
        /// Unknown entities are ignored. The reporter is unregistered through agent.AITeam before
        /// the loop below removes the agent from every team, and the agent is destroyed last, after
        /// all references to it are dropped.
        /// </summary>
        private void RemoveAgent(Entity entity)
        {
            IAIAgent agent;
            if (!mControlledAgentsLookup.TryGetValue(entity, out agent))
                return;

            agent.AITeam.PointOfInterestManagement.RemoveReporter(agent.Entity);
            
            mControlledAgentsLookup.Remove(entity);
            mGameworldInstance.AreaOfInterestController.OnAIEntityRemoved(entity);

            foreach (IAITeam team in TeamRepository)
            {
                team.RemoveAIAgent(agent);
            }

            mAIAgentFactory.DestroyAgent(agent);
        }

        /// <summary>
        /// Entities without a TeamComponent are ignored.
        /// </summary>
        private void AddAIAgent(Entity entity)
        {
            if (entity.TryGetComponent(out TeamComponent teamComponent))            
                AddAIAgent(entity, teamComponent.Team);
        }

        /// <summary>
        /// A null team, a dead or despawned entity, or one that is not AI-controlled gets no agent.
        /// An entity already in the lookup is skipped, so repeated events such as spawn followed by
        /// a team change never create a second agent.
        /// </summary>
        private void AddAIAgent(Entity entity, Team targetTeam)
        {
            if (targetTeam == null || entity.IsAgentDeadOrDespawned() || !entity.IsAIControlled())
                return;

            if (mControlledAgentsLookup.ContainsKey(entity))
                return;

            var agent = mAIAgentFactory.CreateAgent(entity);
            mControlledAgentsLookup.Add(entity, agent);
            TeamRepository[targetTeam].AddAIAgent(agent);
        }

        private void CheckRemoveAgent(Entity entity)
        {
            RemoveAgent(entity);
        }
    }

    /// <summary>
    /// Copy helpers that build new wrapper objects while sharing the referenced definition, value
    /// and agent objects by plain assignment.
    /// </summary>
    public static class AICopyExtensions
    {
        public static AIAgentStateValue Copy(this AIAgentStateValue self)
        {
            if (self == null)
                return null;

            return new AIAgentStateValue
                   {
                           AIAgentStateValueDefinition = self.AIAgentStateValueDefinition
                           , Value = self.Value
                           , AIAgent = self.AIAgent
                   };
        }

        public static AIAgentGoal Copy(this AIAgentGoal self)
        {
            if (self == null)
                return null;

            // Builds the copy through AIAgentGoal's own constructor from the original and then
            // sets Priority from the original as well.
            return new AIAgentGoal(self)
                   {
                           Priority = self.Priority 
                   };
        }

        public static List<IAIAgentAction> Copy(this List<IAIAgentAction> self)
        {
            if (self == null)
                return null;

            // Keeps list order and length. Each element is cast to AIAgentAction and copied
            // through that type's Copy, and a null list returns null.
            return self.ConvertAll(a => (a as AIAgentAction).Copy());
        }
    }
}
