/*
 * Represents one mission on the client and routes player commands to a communication adapter. The
 * constructor subscribes surrender, skip-tutorial, leave and end handlers on a static messaging
 * system shared by all instances, and puts the status into WaitForServerStart. Each combat action
 * is forwarded with the turn time already used, read from the combat interface. World must be
 * assigned before StartMission. Dispose tears down the interface, dispatcher, level and world,
 * then replaces the messaging system and disposes registered objects.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Client.Interfaces.Visualization.Picker;
using RENSAREN.Client.Mission.State;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.Core.Compability.Logging;
using RENSAREN.ServerClientCommons.Gameworld.Statistics;
using RENSAREN.UnityCommons.Messaging;
using RENSAREN.UnityCommons.Utilities;

namespace RENSAREN.Client.Mission {
    using IVisualizationManager = RENSAREN.Client.Interfaces.Visualization.IVisualizationManager;
    public class MissionInstance : Interfaces.Mission.IMissionInstance, Interfaces.Mission.IMissionInstanceCommunicationTarget {
        /// <summary>
        /// Static, so one messaging system is shared by all instances until ResetMessaging swaps in
        /// a new one; handlers registered on the replaced system are no longer reachable through
        /// this property.
        /// </summary>
        public static IMessagingSystem Messaging {
            get { return sMessaging; }
        }

        public static void ResetMessaging() {
            sMessaging = new MessagingSystem();
        }

        /// <summary>
        /// Raised only from OnParticipantLeftMission when the leaving participant is the local
        /// player; the Synchronized accessors lock on the instance while adding or removing.
        /// </summary>
        public event EventHandler OnShutdownRequest {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { mOnShutdownRequestDelegate += value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { mOnShutdownRequestDelegate -= value; }
        }
        
        /// <summary>
        /// Raised in StartMission after MissionStartedMessage has been sent and before the adapter
        /// is started.
        /// </summary>
        public event EventHandler OnMissionStarted {
            add { mOnMissionStartedDelegate += value; }
            remove { mOnMissionStartedDelegate -= value; }
        }
        
        private readonly IMissionCommunicationAdapter mMissionCommunicationAdapter;

        private IMissionUserInterfaceManager mUserInterfaceManager;
        private readonly ILevel mLevel;

        private readonly IUpdateDispatcher mChildDispatcher;
        private readonly RENSAREN.ServerClientCommons.Interfaces.Gameworld.IGameworldController mGameworldController;
        private readonly ITutorialSystem mTutorialSystem;
        private EventHandler mOnShutdownRequestDelegate;
        private EventHandler mOnMissionStartedDelegate;
        /// <summary>
        /// Set to WaitForServerStart by the constructor, to Running by StartMission and to Ended by
        /// StopMission; OnParticipantLeftMission reads it to decide how to treat other players
        /// leaving.
        /// </summary>
        private MissionStatus MissionStatus { get; set; }

        /// <summary>
        /// Assigned from outside; StartMission calls World.Start without a null check, while
        /// Dispose skips it when null.
        /// </summary>
        public IVisualizationManager World { get; set; }

        private static IMessagingSystem sMessaging = new MessagingSystem();

        private readonly ICollection<IDisposable> mDisposables = new List<IDisposable>();

        public MissionInstance(IMissionCommunicationAdapter missionCommunicationAdapter, IMissionUserInterfaceManager userInterfaceManager, ILevel level, IUpdateDispatcher childDispatcher, RENSAREN.ServerClientCommons.Interfaces.Gameworld.IGameworldController gameworldController, ITutorialSystem tutorialSystem, MatchStatisticsManager matchStatisticsProvider) {
            Messaging.Register<SurrenderMissionMessage>(OnSurrenderMission);
            Messaging.Register<SkipTutorialMissionMessage>(OnSkipTutorialMission);
            Messaging.Register<LeaveMissionMessage>(OnLeaveMission);
            Messaging.Register<EndMissionMessage>(OnEndMission);
            mMissionCommunicationAdapter = missionCommunicationAdapter;
            mMissionCommunicationAdapter.SetMatchStatisticsSetter(matchStatisticsProvider);
            mUserInterfaceManager = userInterfaceManager;
            mLevel = level;
            mChildDispatcher = childDispatcher;
            mGameworldController = gameworldController;
            mTutorialSystem = tutorialSystem;
            MissionStatus = new MissionStatus();
            MissionStatus.TransitionTo(MissionState.WaitForServerStart);

            
        }

        private void OnSurrenderMission(SurrenderMissionMessage message) {
            mMissionCommunicationAdapter.SurrenderMission();
        }

        private void OnSkipTutorialMission(SkipTutorialMissionMessage message) {
            mMissionCommunicationAdapter.SkipTutorialMission();
        }
        
        private void OnEndMission(EndMissionMessage message) {
            StopMission();
        }

        /// <summary>
        /// Setting the field to null makes a second call return early; the turn-time lookups in the
        /// action methods need a non-null manager, so they are only usable before this runs.
        /// </summary>
        private void DisposeUserInterface() {
            if (mUserInterfaceManager == null) { return; }
            mUserInterfaceManager.Dispose();
            mUserInterfaceManager = null;
        }

        public void SendMissionReady() {
            mMissionCommunicationAdapter.SendMissionReady();
        }

        /// <summary>
        /// Like the other action methods, attaches the milliseconds of turn time used so far, taken
        /// from the combat interface at the moment of the call.
        /// </summary>
        public void FollowPath(int agentId, IntVector2D position) {
            mMissionCommunicationAdapter.FollowPath(agentId, position, mUserInterfaceManager.CombatUserInterface.GetUsedTurnTimeInMilliseconds());
        }


        private void OnLeaveMission(LeaveMissionMessage message) {
            mMissionCommunicationAdapter.LeaveMission();
        }

        public void StartMission() {
            // The status transition comes first, so if it throws, the world is not started and no
            // started notifications are sent.
            MissionStatus.TransitionTo(MissionState.Running);
            World.Start();
            Messaging.SendMessage(new MissionStartedMessage());
            if (mOnMissionStartedDelegate != null) { mOnMissionStartedDelegate(this, EventArgs.Empty); }
            mMissionCommunicationAdapter.Start();
        }

        /// <summary>
        /// Only changes the status; it neither notifies the server nor disposes anything, but
        /// afterwards OnParticipantLeftMission logs other players leaving instead of forwarding
        /// them.
        /// </summary>
        public void StopMission() {
            MissionStatus.TransitionTo(MissionState.Ended);
        }

        /// <summary>
        /// For example, if PlayerID is 7 and participant 7 leaves, a shutdown is requested; if
        /// participant 9 leaves while the mission is Running, the gameworld's end controller
        /// handles it; once Ended, only a warning is logged.
        /// </summary>
        public void OnParticipantLeftMission(ulong participantId) {
            if (mMissionCommunicationAdapter.PlayerID == participantId) {
                if (mOnShutdownRequestDelegate != null) { mOnShutdownRequestDelegate(this, EventArgs.Empty); }
            } else {
                if (MissionStatus.CurrentState != MissionState.Ended) {
                    mGameworldController.Gameworld.PlayerLeaveMissionEndController.OnPlayerLeftGame(participantId);
                } else {
                    Logger.Warning("A player left the arena.");
                }
            }
        }

        public void SpawnAgent(int agentTemplateID, IntVector2D position, ulong agentSkinID) {
            mMissionCommunicationAdapter.SpawnAgent(agentTemplateID, position, mUserInterfaceManager.CombatUserInterface.GetUsedTurnTimeInMilliseconds(), agentSkinID);
        }

        public void ActivateAgentTargetedActiveSkill(int skillId, int agentId, int targetAgentId) {
            mMissionCommunicationAdapter.ActivateAgentTargetedActiveSkill(skillId, agentId, targetAgentId, mUserInterfaceManager.CombatUserInterface.GetUsedTurnTimeInMilliseconds());
        }

        public void ActivatePositionTargetedActiveSkill(int skillId, int agentId, IntVector2D targetPosition) {
            mMissionCommunicationAdapter.ActivatePositionTargetedActiveSkill(skillId, agentId, targetPosition.X, targetPosition.Y, mUserInterfaceManager.CombatUserInterface.GetUsedTurnTimeInMilliseconds());
        }

        public void ActivateAreaActiveSkill(int skillId, int agentId, IntVector2D targetPosition) {
            mMissionCommunicationAdapter.ActivateAreaActiveSkill(skillId, agentId, targetPosition, mUserInterfaceManager.CombatUserInterface.GetUsedTurnTimeInMilliseconds());
        }

        /// <summary>
        /// Sent as an agent-targeted skill with the fixed skill id 99999, using the agent as its
        /// own target.
        /// </summary>
        public void SkipAction(int agentId) {
            mMissionCommunicationAdapter.ActivateAgentTargetedActiveSkill(99999, agentId, agentId, mUserInterfaceManager.CombatUserInterface.GetUsedTurnTimeInMilliseconds());
        }
        
        public void EndTurn(bool forcedEndTurnByTurnTimer) {
            mMissionCommunicationAdapter.EndTurn(forcedEndTurnByTurnTimer, mUserInterfaceManager.CombatUserInterface.GetUsedTurnTimeInMilliseconds());
        }

        /// <summary>
        /// Unlike the action methods, the time comes from the caller rather than from the combat
        /// interface.
        /// </summary>
        public void SendTurnTime(ulong ownPlayerId, float currentTime) {
            mMissionCommunicationAdapter.SendTurnTime(ownPlayerId, currentTime);
        }

        public void Dispose() {
            // The interface goes first, the tutorial system is re-enabled, then the dispatcher,
            // level and optional world are disposed.
            DisposeUserInterface();
            mTutorialSystem.Enabled = true;
            mChildDispatcher.Dispose();
            mLevel.Dispose();
            if (World != null) { World.Dispose(); }
            // Replaces the static system for every holder of Messaging, so handlers registered by
            // any instance, including this one, are no longer reached.
            ResetMessaging();
            mDisposables.DisposeAll();
            // Clearing after disposal keeps a later Dispose from disposing the same registered
            // objects again.
            mDisposables.Clear();
        }

        public void Schedule(IUpdatableTask task) {
            mChildDispatcher.Schedule(task);
        }

        public void Unschedule(IUpdatableTask task) {
            mChildDispatcher.Unschedule(task);
        }
                
        public void Register(IUpdatableSystem system) {
            mChildDispatcher.Register(system);
        }

        public void Unregister(IUpdatableSystem system) {
            mChildDispatcher.Unregister(system);
        }

        public IUpdateDispatcher CreateChildDispatcher() {
            return mChildDispatcher.CreateChildDispatcher();
        }

        public void RegisterDisposable(IDisposable disposable) {
            mDisposables.Add(disposable);
        }
    }
}
