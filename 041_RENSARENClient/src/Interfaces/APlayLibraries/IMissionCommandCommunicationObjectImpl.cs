/*
 * Declares the mission command object family. Impl lists the commands sent for a mission. The
 * Skeleton joins Impl with two event interfaces and a setter for the underlying implementation
 * object, and the user factory builds Impl instances. Unlike IMissionCommunicationAdapter, every
 * command here takes the issuing IGameClientConnection as its first argument. Positions are split
 * into separate X and Y ints.
 */
using PrilaVik.Generated.Intern.Client;

namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    public interface IMissionCommandCommunicationObjectImpl
    {
        ulong APlayEntityId { get; }
        bool RequiresInit ();
        void MissionReady(IGameClientConnection gameClient__);
        void LeaveMission(IGameClientConnection gameClient__);
        void SurrenderMission(IGameClientConnection gameClient__);
        void SkipTutorialMission(IGameClientConnection gameClient__);
        void FollowPath(IGameClientConnection gameClient__, int agentId__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__);
        void ActivateAgentTargetedActiveSkill(IGameClientConnection gameClient__, int skillId__, int agentId__, int targetAgentId__, int turnTimeUsed__);
        void ActivatePositionTargetedActiveSkill(IGameClientConnection gameClient__, int skillId__, int agentId__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__);
        void ActivateAreaActiveSkill(IGameClientConnection gameClient__, int skillId__, int agentId__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__);
        /// <summary>
        /// skinID__ is the only ulong argument among these commands.
        /// </summary>
        void SpawnAgent(IGameClientConnection gameClient__, int templateID__, int targetPositionX__, int targetPositionY__, int turnTimeUsed__, ulong skinID__);
        /// <summary>
        /// forcedByTurnTimer__ carries the same flag that IMissionCommunicationAdapter.EndTurn
        /// names wasForcedByTurnTimer.
        /// </summary>
        void EndTurn(IGameClientConnection gameClient__, bool forcedByTurnTimer__, int turnTimeUsed__);
    }

    public interface IMissionCommandCommunicationObjectSkeleton : IMissionCommandCommunicationObjectImpl, __IMissionCommandCommunicationObjectAPEvents, IMissionCommandCommunicationObjectEvents {
        void setMissionCommandCommunicationObjectObject (__IMissionCommandCommunicationObjectAPImpl impl);
    }

    public interface IMissionCommandCommunicationObjectUserFactory {
        IMissionCommandCommunicationObjectImpl CreateMissionCommandCommunicationObject ();
    }
}
