/*
 * Receives player and server actions, turns each into a command and queues it in a composite
 * buffer; once started, it executes the queue straight away. Every action method and Start take
 * the mSync lock, so one round of queuing and processing never overlaps another. Before Start,
 * actions only queue, and Start then flushes everything gathered so far. Agent commands go through
 * the gameworld controller first, then gameworld commands go through the command processor.
 */
using RENSAREN.Core.Compability.Interfaces.Logging;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld.Communication
{
    public class GameworldCommunicationTarget : IGameworldCommunicationTarget
    {
        private readonly IGameworldController mGameworldController;
        private readonly ICommandFactory mCommandFactory;
        private readonly IGameworldCommandProcessor mGameworldCommandProcessor;
        private readonly ICompositeCommandBuffer mCommandBuffer;
        /// <summary>
        /// Set once by Start and never cleared here; Stop leaves it true.
        /// </summary>
        private bool mStarted;
        private readonly object mSync = new object();

        public GameworldCommunicationTarget(IGameworldController gameworldController, ICommandFactory commandFactory,
                                            IGameworldCommandProcessor gameworldCommandProcessor, ICompositeCommandBuffer commandBuffer)
        {
            mGameworldController = gameworldController;
            mCommandFactory = commandFactory;
            mGameworldCommandProcessor = gameworldCommandProcessor;
            mCommandBuffer = commandBuffer;
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Holds mSync, so it does not overlap a concurrent action call.
        /// </summary>
        public void Start()
        {
            lock (mSync)
            {
                mStarted = true;
                ProcessCommands();
            }
        }

        private void ProcessCommands()
        {
            // Before Start nothing runs, so commands such as an early SpawnAgent or EndTurn wait
            // in the buffer rather than being lost.
            if (!mStarted) return;
            // BundleCommands is called before AgentCommands and GameworldCommands are read, the
            // same order AppendCommandBuffer uses on its source buffer.
            mCommandBuffer.BundleCommands();
            // The controller's batch runs before the processor's batch, so agent commands take
            // effect before gameworld commands read from the same buffer.
            mGameworldController.Execute(mCommandBuffer.AgentCommands);
            mGameworldCommandProcessor.Execute(mCommandBuffer.GameworldCommands);
        }

        /// <summary>
        /// forcedByTurnTimer is carried into the EndTurnCommand unchanged, together with the player
        /// id.
        /// </summary>
        public void EndTurn(bool forcedByTurnTimer, ulong playerId)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new EndTurnCommand(playerId, forcedByTurnTimer));
                ProcessCommands();
            }
        }

        /// <summary>
        /// Construction is left to the command factory, which packs the coordinates and attaches
        /// the gameworld services; the skill methods below follow the same pattern.
        /// </summary>
        public void FollowPath(int agentId, int targetPositionX, int targetPositionY)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(mCommandFactory.CreateFollowPathCommand(agentId, targetPositionX, targetPositionY));
                ProcessCommands();
            }
        }

        public void SpawnAgent(ulong playerID, int templateID, int targetPositionX, int targetPositionY, ulong skinId)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new SpawnAgentCommand(playerID, templateID, targetPositionX, targetPositionY, skinId));
                ProcessCommands();
            }
        }

        public void LeaveMission(ulong participantId)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new LeaveMissionCommand(participantId));
                ProcessCommands();
            }
        }

        public void SurrenderMission(ulong participantId)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new SurrenderMissionCommand(participantId));
                ProcessCommands();
            }
        }

        public void SkipTutorialMission(ulong participantId)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new SkipTutorialMissionCommand(participantId));
                ProcessCommands();
            }
        }

        /// <summary>
        /// The SeedPackage comes from the caller and goes into the command alongside the factory's
        /// shared random number generator.
        /// </summary>
        public void ActivateAgentTargetedActiveSkill(int skillId, int agentId, int targetAgentId, SeedPackage seedPackage)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(mCommandFactory.CreateActivateAgentTargetetedActiveSkillCommand(skillId, agentId, targetAgentId, seedPackage));
                ProcessCommands();
            }
        }

        public void ActivatePositionTargetedActiveSkill(int skillId, int agentId, int targetPositionX, int targetPositionY, SeedPackage seedPackage)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(mCommandFactory.CreateActivatePositionTargetedActiveSkillCommand(skillId, agentId, targetPositionX, targetPositionY, seedPackage));
                ProcessCommands();
            }
        }

        public void ActivateAreaActiveSkill(int skillId, int agentId, IntVector2D targetPosition, SeedPackage seedPackage)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(mCommandFactory.CreateActivateAreaActiveSkillCommand(skillId, agentId, targetPosition, seedPackage));
                ProcessCommands();
            }
        }

        /// <summary>
        /// Copies the other buffer's bundled commands into this one without running them; they
        /// execute on the next call that reaches ProcessCommands, or on Start. Agent commands are
        /// appended before gameworld commands.
        /// </summary>
        public void AppendCommandBuffer(ICommandBuffer commandBuffer)
        {
            commandBuffer.BundleCommands();
            foreach (var agentCommand in commandBuffer.AgentCommands)
                mCommandBuffer.AddCommand(agentCommand);
            foreach (var gameworldCommand in commandBuffer.GameworldCommands)
                mCommandBuffer.AddCommand(gameworldCommand);
        }

        /// <summary>
        /// Exposes the composite buffer as a plain ICommandBuffer, and commands added through it
        /// wait for the next ProcessCommands.
        /// </summary>
        public ICommandBuffer CommandBuffer
        {
            get { return mCommandBuffer; }
        }

        public void PlayerTryingToReconnect(ulong playerId)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new PlayerTryingToReconnectCommand(playerId));
                ProcessCommands();
            }
        }

        public void PlayerReconnected(ulong playerId)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new PlayerReconnectedCommand(playerId));
                ProcessCommands();
            }
        }

        /// <summary>
        /// timeLeft is passed into PlayerSentTurnTimeCommand as given, with no range check here.
        /// </summary>
        public void SentTurnTime(ulong playerId, float timeLeft)
        {
            lock (mSync)
            {
                mCommandBuffer.AddCommand(new PlayerSentTurnTimeCommand(playerId, timeLeft));
                ProcessCommands();
            }
        }
    }
}
