/*
 * Routes active skill activations through the host so that clients execute them in one agreed
 * order. In a multiplayer game where the current group is human-controlled, ActivateActiveSkill
 * packs its arguments into a numbered SkillData and sends it to the host instead of executing it.
 * The host accepts only the next expected number and broadcasts it. Each receiving client queues
 * the broadcast and executes it through the base class. Queued skills wait while an AI-controlled
 * group is current and are drained when a turn starts. Start and Stop register and remove the
 * handlers and the turn listener, so they belong in pairs.
 */
using Dalvevio.Multiplayer;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using ProtoBuf;
using RENSAREN.Client.Configuration;
using RENSAREN.Core.Compatibility.Logging;
using System.Collections.Generic;

namespace RENSAREN.Client.Multiplayer
{
    /// <summary>
    /// Every public field is serialized by protobuf, and instances travel in both request and
    /// activate-skill messages.
    /// </summary>
    [ProtoContract(ImplicitFields = ImplicitFields.AllPublic)]
    public struct SkillData
    {
        public int SkillCounter;
        public int SkillId;
        /// <summary>
        /// Null means NullTriggerActivityContext on the sending side, and the receiver restores
        /// that instance.
        /// </summary>
        public ITriggerActivityContext ActivityContext;
        public int AgentId;
        public int TargetPositionX;
        public int TargetPositionY;
        /// <summary>
        /// Entities are carried as ids, with -1 when there is none.
        /// </summary>
        public int TargetEntityId;
        public int ExecutingEntityId;
        public int TargetAreaId;
        public SeedPackage SeedPackage;
        /// <summary>
        /// Carried through unchanged to the base ActivateActiveSkill.
        /// </summary>
        public int ExpectedCommandCounter;

        /// <summary>
        /// Resolves ids into readable names and entities for log output; the agent is read through
        /// the indexer rather than through TryGet.
        /// </summary>
        public string ToDebugString(EntitySystem system)
        {
            system.TryGet(TargetEntityId, out Entity targetEntity);
            system.TryGet(ExecutingEntityId, out Entity executingEntity);
            return $"skillId: {GameLogicIDs.GetShortPropertyName(SkillId)}, counter: {SkillCounter}, agent: {system[AgentId]}, targetX: {TargetPositionX}, targetY: {TargetPositionY}, targetEntity: {targetEntity}, executingEntity: {executingEntity}, targetArea: {GameLogicIDs.GetShortPropertyName(TargetAreaId)}, seed: {SeedPackage}";
        }
    }
    internal class MultiplayerGameworldCommunicationTarget : GameworldCommunicationTarget, ITurnPhaseListener
    {
        /// <summary>
        /// Holds broadcast skills in arrival order until the current group is human-controlled.
        /// </summary>
        private readonly Queue<SkillData> mSkillQueue = new Queue<SkillData>();
        private readonly EntitySystem mEntitySystem;
        private readonly IGameworldController mGameworldController;
        private readonly IMultiplayerManager mMultiplayerManager;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;
        private readonly SynchronizationValidator mSynchronizationHelper;
        /// <summary>
        /// The last sequence number sent or seen in a broadcast, so the next local request uses
        /// this value plus one.
        /// </summary>
        private int mRequestSkillCounter;
        /// <summary>
        /// The last sequence number the host accepted; it is only advanced in OnRequestSkill.
        /// </summary>
        private int mSkillCounter;

        public override int PlayerID
        {
            get { return mMultiplayerManager.GetPlayerId(mMultiplayerManager.MultiplayerUser); }
        }

        public MultiplayerGameworldCommunicationTarget(IGameworldController gameworldController, ICommandFactory commandFactory, IGameworldCommandProcessor gameworldCommandProcessor, ICommandBuffer commandBuffer, IMultiplayerManager multiplayerManager, EntitySystem entitySystem, IRandomNumberGenerator randomNumberGenerator, BaseConfiguration baseConfiguration) : base(gameworldController, commandFactory, gameworldCommandProcessor, commandBuffer)
        {
            mMultiplayerManager = multiplayerManager;
            mEntitySystem = entitySystem;
            mRandomNumberGenerator = randomNumberGenerator;
            mGameworldController = gameworldController;

            mSkillCounter = 0;
            mRequestSkillCounter = 0;

            // Its Start and Stop calls follow this target's own Start and Stop.
            mSynchronizationHelper = new SynchronizationValidator(mEntitySystem, mMultiplayerManager, baseConfiguration.DebugMode);
        }

        public override void Start()
        {
            base.Start();
            // Only the host receives and orders skill requests; every participant handles the
            // broadcasts.
            if (mMultiplayerManager.IsHost)
            {
                mMultiplayerManager.RegisterHandler((short)MessagesID.RequestSkillMessage, OnRequestSkill);
            }

            mMultiplayerManager.RegisterHandler((short)MessagesID.ActivateSkillMessage, OnActivateSkill);
            mSynchronizationHelper.Start();
            mGameworldController.Gameworld.Simulation.AddTurnPhaseListener(this);
            // Gameplay is flagged active only on levels that allow autosave; Stop clears the flag.
            mMultiplayerManager.IsGamePlayActive = !mGameworldController.Gameworld.LevelInformations.DisallowAutosave;
        }

        public override void Stop()
        {
            base.Stop();
            mMultiplayerManager.IsGamePlayActive = false;
            mMultiplayerManager.UnregisterHandler((short)MessagesID.RequestSkillMessage);
            mMultiplayerManager.UnregisterHandler((short)MessagesID.ActivateSkillMessage);

            mSynchronizationHelper.Stop();
            mGameworldController.Gameworld.Simulation.RemoveTurnPhaseListener(this);
        }

        public override void ActivateActiveSkill(int skillId, ITriggerActivityContext activityContext, int agentId, int targetPositionX, int targetPositionY, Entity targetEntity, Entity executingEntity, int targetAreaId, SeedPackage seedPackage, int expectedCommandCounter)
        {
            // Single-player games and AI turns execute immediately without a network round trip.
            if (!mMultiplayerManager.IsMultiplayerGame || mGameworldController.Gameworld.Simulation.CurrentGroup.IsAIControlled)
            {
                base.ActivateActiveSkill(skillId, activityContext, agentId, targetPositionX, targetPositionY, targetEntity, executingEntity, targetAreaId, seedPackage, expectedCommandCounter);
                return;
            }

            // Pre-increment makes the first request 1, which matches the host's start value of 0
            // plus 1.
            var data = new SkillData
            {
                SkillCounter = ++mRequestSkillCounter,
                SkillId = skillId,
                ActivityContext = activityContext is NullTriggerActivityContext ? null : activityContext,
                AgentId = agentId,
                TargetPositionX = targetPositionX,
                TargetPositionY = targetPositionY,
                TargetEntityId = (targetEntity != null) ? targetEntity.Id : -1,
                ExecutingEntityId = (executingEntity != null) ? executingEntity.Id : -1,
                TargetAreaId = targetAreaId,
                SeedPackage = seedPackage,
                ExpectedCommandCounter = expectedCommandCounter
            };

            mMultiplayerManager?.SendToHost((short)MessagesID.RequestSkillMessage, data);
        }

        private void OnRequestSkill(MultiplayerMessage msg)
        {
            var skillData = msg.ReadMessage<SkillData>();
            // Example: the host's counter is 3, so a request numbered 4 is accepted and the
            // counter becomes 4. A repeated 4 or a skipped 6 is logged and dropped without any
            // broadcast.
            if (skillData.SkillCounter != mSkillCounter + 1)
            {
                Logger.Default.Warning($"SkillCounter wrong CurrentSkillCount: {mSkillCounter}, SkillData.SkillCount: {skillData.SkillCounter}");
                return;
            }

            mSkillCounter++;

            mMultiplayerManager?.SendToAll((short)MessagesID.ActivateSkillMessage, skillData);
        }

        private void OnActivateSkill(MultiplayerMessage msg)
        {
            var skillData = msg.ReadMessage<SkillData>();
            // Syncing to the broadcast number keeps later local requests in sequence after other
            // players' skills. For example, after receiving 4, the next local request sends 5.
            mRequestSkillCounter = skillData.SkillCounter;

            mSkillQueue.Enqueue(skillData);
            ProcessSkillData();
        }

        private void ProcessSkillData()
        {
            // Draining stops at an AI-controlled group and leaves the rest queued; StartTurn
            // resumes once a human group's turn begins.
            while (mSkillQueue.Count > 0 && !mGameworldController.Gameworld.Simulation.CurrentGroup.IsAIControlled)
            {
                var skillData = mSkillQueue.Dequeue();
                ProcessSkillData(skillData);
            }
        }

        private void ProcessSkillData(SkillData data)
        {
            // Turns the ids and the null context back into the form the base method expects.
            mEntitySystem.TryGet(data.TargetEntityId, out Entity targetEntity);
            mEntitySystem.TryGet(data.ExecutingEntityId, out Entity executingEntity);
            var context = data.ActivityContext ?? NullTriggerActivityContext.Instance;
            // The validator sees each skill before the base class executes it.
            mSynchronizationHelper.ActivateSkill(data);
            base.ActivateActiveSkill(data.SkillId, context, data.AgentId, data.TargetPositionX,
                data.TargetPositionY, targetEntity, executingEntity, data.TargetAreaId, data.SeedPackage, data.ExpectedCommandCounter);
        }

        public void PrepareStartTurn(StartTurnEvent @event) {}

        /// <summary>
        /// This is the point where skills held back during AI turns are executed.
        /// </summary>
        public void StartTurn(StartTurnEvent @event)
        {
            if (!mGameworldController.Gameworld.Simulation.CurrentGroup.IsAIControlled)
            {
                ProcessSkillData();
            }
        }

        /// <summary>
        /// Only the start of a turn triggers queue processing.
        /// </summary>
        public void ContinueTurn(ContinueTurnEvent @event) {}
        public void EndTurn(EndTurnEvent @event) {}
    }
}
