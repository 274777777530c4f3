/*
 * Declares the commands a gameworld accepts from outside: starting and stopping, moving and
 * spawning agents, and activating skills against an agent, a cell or an area. It also covers
 * ending turns, leaving, surrendering or skipping a mission, and reconnect and turn-time notices
 * keyed by player id.
 */
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication
{
    public interface IGameworldCommunicationTarget
	{
		ICommandBuffer CommandBuffer { get; }
		void Stop();
		/// <summary>
		/// The target cell is passed as separate x and y ints, while ActivateAreaActiveSkill takes
		/// an IntVector2D instead.
		/// </summary>
		void FollowPath(int agentId,
		                int targetPositionX,
		                int targetPositionY);
		void SpawnAgent(ulong playerID,
		                int templateID,
		                int targetPositionX,
		                int targetPositionY,
		                ulong skinId);
		void LeaveMission(ulong participantId);
		void SurrenderMission(ulong participantId);
		void SkipTutorialMission(ulong participantId);
		/// <summary>
		/// Each skill activation carries a SeedPackage alongside the skill id, the acting agent and
		/// the target.
		/// </summary>
		void ActivateAgentTargetedActiveSkill(int skillId,
		                                      int agentId,
		                                      int targetAgentId,
		                                      SeedPackage seedPackage);
		void ActivatePositionTargetedActiveSkill(int skillId,
		                                         int agentId,
		                                         int targetPositionX,
		                                         int targetPositionY,
		                                         SeedPackage seedPackage);

		void ActivateAreaActiveSkill(int skillId,
		                             int agentId,
		                             IntVector2D targetPosition,
		                             SeedPackage seedPackage);
		void Start();
		void EndTurn(bool forcedByTurnTimer, ulong playerId);
		void AppendCommandBuffer(ICommandBuffer commandBuffer);
		void PlayerTryingToReconnect(ulong playerId);
		void PlayerReconnected(ulong playerId);
		void SentTurnTime(ulong playerId, float timeLeft);
	}
}
