/*
 * Declares the per-mission command channel. SetCommunicationTargets connects the gameworld and
 * mission-instance targets, and the other members send ready, move, spawn, skill, turn, leave,
 * surrender and skip commands. Each move, spawn, skill activation and EndTurn call carries
 * turnTimeUsed as an int.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;

namespace RENSAREN.Client.Interfaces.APlayLibraries.Containment
{
    public interface IMissionCommunicationAdapter
    {
        void SendMissionReady();
        void FollowPath(int agentId, IntVector2D targetPosition, int turnTimeUsed);
        void SetCommunicationTargets(IGameworldCommunicationTarget gameworldCommunicationTarget, Mission.IMissionInstanceCommunicationTarget missionInstanceCommunicationTargets);
        void SpawnAgent(int templateID, IntVector2D targetPosition, int turnTimeUsed, ulong skinId);
        void LeaveMission();
        void SurrenderMission();
        void ActivateAgentTargetedActiveSkill(int skillId, int agentId, int targetAgentId, int turnTimeUsed);
        /// <summary>
        /// Unlike FollowPath, SpawnAgent and the area skill, this method takes the target as
        /// separate X and Y ints instead of an IntVector2D.
        /// </summary>
        void ActivatePositionTargetedActiveSkill(int skillId, int agentId, int targetPositionX, int targetPositionY, int turnTimeUsed);
        void ActivateAreaActiveSkill(int skillId, int agentId, IntVector2D targetPosition, int turnTimeUsed);
        void EndTurn(bool wasForcedByTurnTimer, int turnTimeUsed);

        ulong PlayerID { get; }
        void Start();
        void SetMatchStatisticsSetter(IMatchStatisticsSetter matchStatisticsProvider);
        /// <summary>
        /// Turn time here is a float, and the player id is passed explicitly even though PlayerID
        /// is also exposed.
        /// </summary>
        void SendTurnTime(ulong ownPlayerId, float currentTime);
        void SkipTutorialMission();
    }
}
