/*
 * Runs a turn-based match over a sequence of entity groups. Start builds the sequence and notifies
 * state listeners. It then either resumes a snapshotted group or skips to the first group with
 * activatable members, and StartFirstRound opens that group's turn once. Execute runs commands for
 * allowed entities and hands ContinueOrEndTurn to a visualization item; that method keeps the turn
 * or steps through end-turn, end-round and start-turn phases to the next group that can act. Each
 * phase change goes through GotoTurnPhase, which evaluates triggers, publishes events and calls
 * listeners. Initialize supplies the controller that commands receive.
 */
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Audio.Parameters;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Feedback;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing
{
    public abstract class ASimulation : global::Dalvevio.Events.AnEventPublisher, ISimulation
    {
        /// <summary>
        /// Sentinel meaning no group is requested. It is stored in snapshots when there is no
        /// current group and checked by Start.
        /// </summary>
        private const int INVALID_GROUP = int.MinValue;
        private readonly List<Turnbased.ISimulationStateListener> mSimulationStateListeners = new List<Turnbased.ISimulationStateListener>();
        private readonly List<ITurnPhaseListener> mTurnPhaseListeners = new List<ITurnPhaseListener>();
        private readonly EntitySystem mEntitySystem;
        /// <summary>
        /// One context is shared by all commands. Initialize sets its controller, and Execute
        /// overwrites its entity before each command.
        /// </summary>
        private readonly DefaultCommandContext mCommandContext;
        protected readonly IGameworldInstance mGameworldInstance;
        /// <summary>
        /// Holds the previous phase while GotoTurnPhase runs, so the change event can report both
        /// the old and the new phase. The first change is reported as coming from
        /// SimulationEndRound.
        /// </summary>
        protected TurnPhase CurrentPhase;
        /// <summary>
        /// Stays null until Start calls CreateGroupSequence. CurrentGroup, the temporary-group
        /// methods and trigger evaluation all read through it.
        /// </summary>
        protected IGroupSequence Groups;
        protected readonly IRandomNumberGenerator RandomNumberGenerator;

        /// <summary>
        /// Lets StartFirstRound run only once. It is restored from snapshots, so a loaded game does
        /// not replay the opening turn.
        /// </summary>
        private bool mFirstTurnDone;
        private SimulationState mCurrentState;
        /// <summary>
        /// Set only by ApplySnapshot, and read once in Start to resume the saved group.
        /// </summary>
        private int mDesiredGroupOnStart = INVALID_GROUP;

        protected ASimulation(IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
        {
            RandomNumberGenerator = randomNumberGenerator;
            mEntitySystem = gameworldInstance.MetaSystemsContext.EntitySystem;
            mGameworldInstance = gameworldInstance;
            mCommandContext = new DefaultCommandContext();
            mGameworldInstance.AddEventInterest(this);
            mCurrentState = SimulationState.Stopped;
            CurrentPhase = TurnPhase.SimulationEndRound;
        }

        public IEntityGroup CurrentGroup => Groups.CurrentGroup;

        public abstract void ProcessPlayerDisconnect(int playerID);

        public void AddSimulationStateListener(Turnbased.ISimulationStateListener listener)
        {
            mSimulationStateListeners.Add(listener);
        }

        public void AddTurnPhaseListener(ITurnPhaseListener listener)
        {
            mTurnPhaseListeners.Add(listener);
        }

        public void RemoveTurnPhaseListener(ITurnPhaseListener listener)
        {
            mTurnPhaseListeners.Remove(listener);
        }

        public void AddTemporaryGroup(IEntityGroup group, bool setAsActiveGroup)
        {
            Groups.AddGroup(group, setAsActiveGroup);
        }

        public void RemoveTemporaryGroup(IEntityGroup group)
        {
            Groups.RemoveGroup(group);
        }

        public void StartFirstRound()
        {
            if (mFirstTurnDone)
            {
                return;
            }

            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                StartTurn(true);
            }
            mFirstTurnDone = true;
        }

        public void Initialize(IGameworldController gameworldController)
        {
            mCommandContext.GameworldController = gameworldController;
        }

        public void Start()
        {
            if (mCurrentState == SimulationState.Running)
            {
                Logger.Default.Warning("Simulation.StartMission(): Trying to Start Mission when Mission was already running");
                return;
            }

            // Create Groups Before the SimulationListeners use that information to start the correct Group on simulation start.
            Groups = CreateGroupSequence();

            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                foreach (var listener in mSimulationStateListeners)
                {
                    listener.OnStart(mGameworldInstance, this);
                }
            }

            mGameworldInstance.GameworldPresentationSystem.StartGameworld();

            // SimulationStart has no listener case in GotoTurnPhase, so it only evaluates triggers
            // and publishes the phase change. State becomes Running only afterwards.
            GotoTurnPhase(TurnPhase.SimulationStart);

            mCurrentState = SimulationState.Running;

            // Loaded-game path. It jumps to the saved group without rerunning start-turn phases.
            // ContinueOrEndTurn then either continues that group's turn or passes to the next
            // group if none of its members can act. Finally the loaded-game item and the
            // battle-ready event are published for whichever group is then current.
            if (mDesiredGroupOnStart != INVALID_GROUP)
            {
                Groups.SetGroup(mDesiredGroupOnStart);
                ContinueOrEndTurn();
                using (new VisualizationUnitPublisher(mGameworldInstance))
                {
                    mGameworldInstance.VisualizationPublisher.Publish(
                        mGameworldInstance.VisualizationItemFactory.CreateStartLoadedGameVisualizationItem(Groups.CurrentGroup.IsAIControlled));
                }
                PublishBattleReadyForTurnEvent();
            }
            else
            {
                // Fresh-start path. Groups without activatable members are skipped without running
                // any phase; the opening turn itself comes from StartFirstRound.
                ProceedToFirstTeam();
            }
        }

        protected abstract IGroupSequence CreateGroupSequence();

        public virtual void Dispose()
        {
            mGameworldInstance.Dispose();
        }

        public void Stop()
        {
            if (mCurrentState == SimulationState.Stopped)
            {
                Logger.Default.Warning("Simulation.Stop(): Trying to stop Simulation when Simulation already stopped");
                return;
            }
            mCurrentState = SimulationState.Stopped;
            mGameworldInstance.TriggerSystem.Stop();

            // The victors are read once into an array, so every listener receives the same result.
            // The trigger system is stopped before they are read.
            var victoriousPlayers = mGameworldInstance.MissionOutcomeTrackingSystem.GetVictoriousPlayers().ToArray();
            foreach (var listener in mSimulationStateListeners)
            {
                listener.OnStop(victoriousPlayers);
            }
        }

        /// <summary>
        ///     Remove entities from their ancient team and put in new team. Further the entity is attached to the directory
        /// </summary>
        /// <param name="entities"> The entities which should be switch </param>
        /// <param name="newTeam"> Destination in the teamlist </param>
        /// <param name="playerThatTriggeredSwitch"> The player which triggers the switch. </param>
        public void MoveToOtherGroup(IEnumerable<Entity> entities, Team newTeam, int playerThatTriggeredSwitch)
        {
            // Old team IDs are collected in a set, so a team that loses several entities is
            // checked only once. Example: moving both of team 2's entities while team 2 is current
            // leaves the set as {2}; the group is then empty, and the turn advances once.
            var teamInfoComponent = mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            var teamIdsChanged = new HashSet<int>(new AotCompatibleComparer<int>());
            foreach (var entity in entities)
            {
                var teamComponent = mEntitySystem.GetComponent<TeamComponent>(entity);
                // The old team ID is recorded before the move replaces the team on the component.
                teamIdsChanged.Add(teamComponent.Team.ID);
                MoveToOtherGroup(mEntitySystem, entity, teamComponent, teamInfoComponent, newTeam, playerThatTriggeredSwitch);
            }

            foreach (var teamId in teamIdsChanged)
            {
                if (teamId == Groups.CurrentGroup.ID && Groups.CurrentGroup.IsEmpty())
                {
                    ProceedToNextTeam();
                }
            }
        }

        /// <summary>
        ///     Execute command to the Turn system and fire an ended Event to the Mission FSM.
        /// </summary>
        /// <param name="agentCommand">
        ///     Command Pattern to execute.
        /// </param>
        public void Execute(ICommand agentCommand)
        {
            if (!IsRunning)
            {
                Logger.Default.Warning($"Simulation.Execute(): Trying to execute {agentCommand.CommandTraceInfo} while no Mission started. Started: {IsRunning} Stopped: {IsStopped}");
                return;
            }

            var executingEntity = mGameworldInstance.MetaSystemsContext.EntitySystem[agentCommand.AgentId];
            // Three kinds of entity may act: a member of the current group, an entity whose team
            // or faction is human-controlled (at any time), and the environment entity. Any other
            // entity causes an exception before the command runs.
            if (!Groups.CurrentGroup.EntityBelongsToGroup(executingEntity) && !BelongsToHuman(executingEntity) && executingEntity != mGameworldInstance.EnvironmentEntity)
            {
                throw new InvalidOperationException(
                    $"Command cannot be executed for {executingEntity}, because it is not a member of the current {Groups.CurrentGroup}.");
            }

            mCommandContext.Entity = executingEntity;
            agentCommand.Execute(mCommandContext);

            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                // The turn is not advanced here. ContinueOrEndTurn is passed to the visualization
                // item factory, and it is published in the same unit as the command-executed
                // event.
                mGameworldInstance.VisualizationPublisher.Publish(
                    new VisualizationSkillEventArgs(
                        Guid.NewGuid(),
                        mGameworldInstance.VisualizationItemFactory.CreateContinueEndTurn(ContinueOrEndTurn)));

                Publish(new SimulationCommandExecutedEvent {Entity = executingEntity});
            }
        }

        /// <summary>
        /// A TeamComponent takes precedence, so an entity with a team never has its faction
        /// consulted. An entity with neither component counts as not human.
        /// </summary>
        private static bool BelongsToHuman(Entity entity)
        {
            if (entity.TryGetComponent(out TeamComponent teamComponent))
            {
                return !teamComponent.Team.IsAIControlled;
            }

            return entity.TryGetComponent(out FactionMemberComponent factionMemberComponent) && !factionMemberComponent.Faction.IsAIControlled;
        }

        public bool IsRunning => mCurrentState == SimulationState.Running;

        private bool IsStopped => mCurrentState == SimulationState.Stopped;

        /// <summary>
        /// The event is built only to read which members of the current group can still act. With
        /// none left, the turn passes on; otherwise listeners get ContinueTurn.
        /// </summary>
        protected virtual void ContinueOrEndTurn()
        {
            var continueTurnEvent = new ContinueTurnEvent(Groups, Groups.CurrentGroup);
            if (!continueTurnEvent.ActivatableTeamMembers.Any())
            {
                ProceedToNextTeam();
                return;
            }
            GotoTurnPhase(TurnPhase.SimulationContinueTurn);
        }

        /// <summary>
        /// Ends the current group's turn. A forced end passes the turn on even while members can
        /// still act; otherwise the turn only ends when no member can act any more.
        /// </summary>
        protected void RunEndTurnCommand(bool forced)
        {
            if (forced)
            {
                ProceedToNextTeam();
                return;
            }
            ContinueOrEndTurn();
        }

        /// <summary>
        /// Order matters. Triggers are evaluated first, then the change event carries the old
        /// CurrentPhase and the new phase, then listeners run, and only after that is CurrentPhase
        /// updated. The method always returns true.
        /// </summary>
        protected virtual bool GotoTurnPhase(TurnPhase phase)
        {
            Trigger(phase);

            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                var turnPhaseChangedEvent = new TurnPhaseChangedEvent(Groups, Groups.CurrentGroup, CurrentPhase, phase);
                Publish(turnPhaseChangedEvent);

                // Each event is built once per call and shared by all listeners; prepare and start
                // get separate StartTurnEvent instances. Phases without a case here call no
                // listener method.
                var startTurnEvent = new StartTurnEvent(Groups, turnPhaseChangedEvent.Group);
                var startTurn2Event = new StartTurnEvent(Groups, turnPhaseChangedEvent.Group);
                var continueTurnEvent = new ContinueTurnEvent(Groups, turnPhaseChangedEvent.Group);
                var endTurnEvent = new EndTurnEvent(turnPhaseChangedEvent.Group);

                foreach (var listener in mTurnPhaseListeners)
                {
                    switch (phase)
                    {
                        case TurnPhase.SimulationPrepareStartTurn:
                            listener.PrepareStartTurn(startTurnEvent);
                            break;

                        case TurnPhase.SimulationStartTurn:
                            listener.StartTurn(startTurn2Event);
                            break;

                        case TurnPhase.SimulationContinueTurn:
                            listener.ContinueTurn(continueTurnEvent);
                            break;

                        case TurnPhase.SimulationEndTurn:
                            listener.EndTurn(endTurnEvent);
                            break;
                    }
                }
            }
            CurrentPhase = phase;
            return true;
        }

        /// <summary>
        /// Each turn runs PrepareStartTurn, StartTurnOwnGroup and StartTurn in that order. On the
        /// first turn only, the battle-ready event comes between prepare and own-group start.
        /// </summary>
        private void StartTurn(bool isFirstTurn = false)
        {
            GotoTurnPhase(TurnPhase.SimulationPrepareStartTurn);
            if (isFirstTurn)
            {
                PublishBattleReadyForTurnEvent();
            }
            GotoTurnPhase(TurnPhase.SimulationStartTurnOwnGroup);
            GotoTurnPhase(TurnPhase.SimulationStartTurn);
        }

        private void PublishBattleReadyForTurnEvent()
        {
            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                Publish(new BattleReadyForTurnEvent(Groups, Groups.CurrentGroup));
            }
        }

        /// <summary>
        /// Advances until the current group has activatable members. It returns false if a wrap to
        /// a new round came first, which leaves the first group current.
        /// </summary>
        private bool ProceedToFirstTeam()
        {
            while (!Groups.GetActiviatableMembers(Groups.CurrentGroup).Any())
            {
                if (Groups.ProceedToNextGroup())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Repeats end turn, advance, and start turn until the new group has activatable members or
        /// the loop is back at the start group. Example: with [A current, B with no one able, C],
        /// the loop ends A and starts B. B has no one able and is not A, so it ends B and starts C,
        /// whose members can act. If no group can act, the loop stops on returning to A.
        /// </summary>
        private void ProceedToNextTeam()
        {
            bool roundStarted = false;

            var startGroup = Groups.CurrentGroup;

            Entity[] nextMembers;
            do
            {
                GotoTurnPhase(TurnPhase.SimulationEndTurn);
                roundStarted = Groups.ProceedToNextGroup() || roundStarted;

                if (roundStarted)
                {
                    // The flag is cleared right after SimulationEndRound, so that phase fires once
                    // for each wrap.
                    GotoTurnPhase(TurnPhase.SimulationEndRound);
                    roundStarted = false;
                }

                // If Stop ran during the end-turn or end-round phases, no further turn is started.
                if (IsStopped)
                {
                    break;
                }

                StartTurn();
                nextMembers = Groups.GetActiviatableMembers(Groups.CurrentGroup).ToArray();
            }
            while (!nextMembers.Any() && (Groups.CurrentGroup != startGroup || nextMembers.Length != 0));
        }

        /// <param name="newTeam"> Destination in the teamlist </param>
        /// <param name="entity"> The entity which should be switch </param>
        /// <param name="teamComponent"> Ancient team </param>
        private void MoveToOtherGroup(EntitySystem entitySystem, Entity entity, TeamComponent teamComponent, TeamInfoComponent teamInfoComponent, Team newTeam, int playerThatTriggerSwitch)
        {
            // The old team is looked up by the component's team ID before UpdateTeam replaces it.
            var oldTeam = teamInfoComponent[teamComponent.Team.ID];
            oldTeam.Remove(entity);

            newTeam.Add(entity);
            teamComponent.UpdateTeam(newTeam);

            // An existing control component is updated with the triggering player and the new
            // team's AI flag. Otherwise a new one is created as AI or human to match the new team.
            if (entitySystem.TryGetComponent(entity, out ControlComponent controlComponent))
            {
                controlComponent.UpdateControlInformation(playerThatTriggerSwitch, newTeam.IsAIControlled);
            }
            else
            {
                ControlComponent component = newTeam.IsAIControlled ? ControlComponent.CreateForAI() : ControlComponent.CreateForHumanPlayer(playerThatTriggerSwitch);
                entitySystem.AddComponent(entity, component);
            }

            Publish(new EntityTeamChangedEvent {Entity = entity, TeamOld = oldTeam, TeamNew = newTeam});
        }

        protected void Trigger(TurnPhase turnPhase)
        {
            // The environment's CurrentRound status value is cast to int and passed as the round
            // count for this evaluation.
            var maxRounds = mGameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>()[GameLogicIDs.GameworldStatusValues.CurrentRound].Value;
            var triggerParameters = CreateTriggerParamterBuilder((int) maxRounds, turnPhase).Build();

            using (new VisualizationUnitPublisher(mGameworldInstance))
            {
                mGameworldInstance.TriggerSystem.Evaluate(turnPhase, RuntimeTriggerContext.CreateDefault(triggerParameters));
            }
        }

        protected virtual TriggerParametersBuilder CreateTriggerParamterBuilder(int roundCount, TurnPhase turnPhase)
        {
            return new TriggerParametersBuilder()
                .WithEntitySystem(mGameworldInstance.MetaSystemsContext.EntitySystem)
                .WithSource(mGameworldInstance.EnvironmentEntity)
                .WithGameworldInstance(mGameworldInstance)
                .WithCurrentRound(roundCount)
                .WithTurnPhase(turnPhase)
                .WithCurrentGroup(Groups.CurrentGroup);
        }

        public virtual SimulationSnapshot GetSnapshot()
        {
            // When there is no current group, INVALID_GROUP is saved, so a load takes the
            // fresh-start path.
            return new SimulationSnapshot
            {
                FirstTurnDone = mFirstTurnDone,
                CurrentPhase = CurrentPhase,
                CurrentGroupId = CurrentGroup?.ID ?? INVALID_GROUP // Note: Saving this is necessary because when the player saves during an NPC turn the Simulation does not know the current group, unless it is also snapshotted here.
            };
        }

        /// <summary>
        /// Nothing changes immediately here. The saved group is only stored and takes effect when
        /// Start runs later.
        /// </summary>
        public virtual void ApplySnapshot(SimulationSnapshot snapshot)
        {
            mFirstTurnDone = snapshot.FirstTurnDone;
            CurrentPhase = snapshot.CurrentPhase;
            mDesiredGroupOnStart = snapshot.CurrentGroupId;
        }
    }

    /// <summary>
    /// Bookkeeping for AGroupSequence. InterruptedPreviousGroup makes removal step the index back
    /// to the interrupted group, and IsDone makes the next advance remove the group.
    /// </summary>
    public class TemporaryGroup
    {
        public IEntityGroup Group;
        public bool InterruptedPreviousGroup;
        public bool IsDone;
    }

    /// <summary>
    /// State saved across sessions: the first-turn flag, the phase, and the current group's ID, or
    /// INVALID_GROUP when there is none.
    /// </summary>
    public class SimulationSnapshot
    {
        public bool FirstTurnDone { get; set; }
        public TurnPhase CurrentPhase { get; set; }
        public int CurrentGroupId { get; set; }
    }
}
