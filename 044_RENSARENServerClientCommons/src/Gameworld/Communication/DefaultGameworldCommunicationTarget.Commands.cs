/*
 * Handles incoming gameworld calls while no gameworld exists. Player-level and mission-level calls
 * become command objects in the shared mCommandBuffer, to be taken over later. Agent movement and
 * skill calls only log an error, and nothing is stored for them, so they are lost.
 * AppendCommandBuffer copies another buffer's commands into this one, and Start does nothing but
 * log.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using Logger = RENSAREN.Core.Compability.Logging.Logger;

namespace RENSAREN.ServerClientCommons.Gameworld.Communication
{
    /// <summary>
    /// The target that takes server calls before the real gameworld target exists. Player and
    /// mission commands wait in the buffer, and the real target takes them over through
    /// AppendCommandBuffer. Agent commands need the gameworld to be built, so they are logged and
    /// dropped here.
    /// </summary>
    public partial class DefaultGameworldCommunicationTarget
    {
        public void Start()
        {
            Logger.Info("DefaultGameworldCommunicationTarget.Start was called. There is no gameworld to start yet.");
        }

        public void EndTurn(bool forcedByTurnTimer, ulong playerId)
        {
            // The command takes the player id first and the timer flag second, the reverse of this
            // method's parameter order.
            mCommandBuffer.AddCommand(new EndTurnCommand(playerId, forcedByTurnTimer));
        }

        public void FollowPath(int agentId, int targetPositionX, int targetPositionY)
        {
            // Nothing is buffered, so this move is not replayed once the gameworld exists.
            Logger.Error("DefaultGameworldCommunicationTarget.FollowPath: agent {0} cannot move before the gameworld exists; the command is dropped.", agentId);
        }

        public void SpawnAgent(ulong playerID, int templateID, int targetPositionX, int targetPositionY, ulong skinId)
        {
            // Unlike moves and skills, spawning is buffered, with template, position and skin id
            // kept exactly as given.
            mCommandBuffer.AddCommand(new SpawnAgentCommand(playerID, templateID, targetPositionX, targetPositionY, skinId));
        }

        public void SurrenderMission(ulong participantId)
        {
            mCommandBuffer.AddCommand(new SurrenderMissionCommand(participantId));
        }

        public void SkipTutorialMission(ulong participantId)
        {
            mCommandBuffer.AddCommand(new SkipTutorialMissionCommand(participantId));
        }

        public void ActivateAgentTargetedActiveSkill(int skillId, int agentId, int targetAgentId, SeedPackage seedPackage)
        {
            // The seed package is dropped together with the command; the same holds for the two
            // skill methods below.
            Logger.Error("DefaultGameworldCommunicationTarget.ActivateAgentTargetedActiveSkill: skill {0} of agent {1} cannot run before the gameworld exists; the command is dropped.", skillId, agentId);
        }

        public void ActivatePositionTargetedActiveSkill(int skillId, int agentId, int targetPositionX, int targetPositionY, SeedPackage seedPackage)
        {
            Logger.Error("DefaultGameworldCommunicationTarget.ActivatePositionTargetedActiveSkill: skill {0} of agent {1} cannot run before the gameworld exists; the command is dropped.", skillId, agentId);
        }

        public void ActivateAreaActiveSkill(int skillId, int agentId, IntVector2D targetPosition, SeedPackage seedPackage)
        {
            Logger.Error("DefaultGameworldCommunicationTarget.ActivateAreaActiveSkill: skill {0} of agent {1} cannot run before the gameworld exists; the command is dropped.", skillId, agentId);
        }

        /// <summary>
        /// Bundling the source first gives its commands in agent-then-gameworld order, as in the
        /// real target.
        /// </summary>
        public void AppendCommandBuffer(ICommandBuffer commandBuffer)
        {
            // BundleCommands must run before the two lists are read. After it, every agent command
            // of the source is added before any of its gameworld commands.
            commandBuffer.BundleCommands();
            foreach (var agentCommand in commandBuffer.AgentCommands)
                mCommandBuffer.AddCommand(agentCommand);
            foreach (var gameworldCommand in commandBuffer.GameworldCommands)
                mCommandBuffer.AddCommand(gameworldCommand);
        }

        public void PlayerTryingToReconnect(ulong playerId)
        {
            // A reconnect attempt and a completed reconnect are buffered as separate commands,
            // each carrying only the player id.
            mCommandBuffer.AddCommand(new PlayerTryingToReconnectCommand(playerId));
        }

        public void PlayerReconnected(ulong playerId)
        {
            mCommandBuffer.AddCommand(new PlayerReconnectedCommand(playerId));
        }

        public void SentTurnTime(ulong playerId, float timeLeft)
        {
            // The remaining time is passed into the command unchanged, as a float.
            mCommandBuffer.AddCommand(new PlayerSentTurnTimeCommand(playerId, timeLeft));
        }
    }
}
