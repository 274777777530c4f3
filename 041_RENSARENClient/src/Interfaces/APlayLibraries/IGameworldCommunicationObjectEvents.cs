/*
 * Callbacks for gameworld messages: stopping, path following, skill activations carrying seed
 * packages, agent spawning, leaving, surrendering or skipping a tutorial mission per participant,
 * ending turns, reconnect progress and turn time. Positions always arrive as separate integer X
 * and Y values.
 */
using TormeTo.Logging;

using RENSAREN.Client.Interfaces.Events;


namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Public interface of the user-compiled facade class. Needs to be implemented by the user-compiled facade class.
    /// </summary>
    public interface IGameworldCommunicationObjectEvents
    {
        void onStop();
        void onFollowPath(int agentId__, int targetPositionX__, int targetPositionY__);

        /// <summary>
        /// The agent-targeted variant carries a target agent id, while the position and area
        /// variants carry target X and Y instead.
        /// </summary>
        void onActivateAgentTargetedActiveSkill(int skillId__, int agentId__, int targetAgentId__,
                                                SeedPackage seeds__);

        void onActivatePositionTargetedActiveSkill(int skillId__, int agentId__, int targetPositionX__,
                                                   int targetPositionY__, SeedPackage seeds__);
        void onActivateAreaActiveSkill(int skillId__, int agentId__, int targetPositionX__, int targetPositionY__, SeedPackage seeds__);
        void onSpawnAgent(ulong playerID__, int templateID__, int targetPositionX__, int targetPositionY__, ulong skinID__);
        void onLeaveMission(ulong participantId__);
        void onSurrenderMission(ulong participantId__);
        void onSkipTutorialMission(ulong participantId__);
        void onEndTurn(bool forcedByTurnTimer__, ulong playerId__);
        void onPlayerTryingToReconnect(ulong participantId__);
        void onPlayerReconnected(ulong participantId__);

        /// <summary>
        /// Takes the same parameters as SendTurnTime on the Impl facade: a player id and a float
        /// time left.
        /// </summary>
        void onSendTurnTime(ulong playerId__, float timeLeft__);
    }
}
