using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication
{
    /// <summary>
    /// The base interface for representing the player in
    /// a gameworld instance.
    /// </summary>
    public interface IGameworldCommunicationTarget
    {
        /// <summary>
        /// The player id of the player as defined in the player management.
        /// </summary>
        int PlayerID { get; }

        /// <summary>
        /// Function to be called when to stop running/listening
        /// for gameworld instance events and/or commands.
        /// </summary>
        void Stop();

        /// <summary>
        /// Called when a given set of players (participantIds) leaves the mission.
        /// </summary>
        void LeaveMission(int[] participantIds);

        /// <summary>
        /// Called when a given skill is activated with additional information as needed.
        /// </summary>
        void ActivateActiveSkill(int skillId, ITriggerActivityContext activityContext, int agentId, int targetPositionX, int targetPositionY, Entity targetEntity, Entity executingEntity, int targetAreaId, SeedPackage seedPackage, int expectedCommandCounter);

        /// <summary>
        /// Called to mark the target player as ready for playing.
        /// </summary>
        void Start();

        /// <summary>
        /// Callback that is called when an ability should be activated.
        /// </summary>
        Action<int> OnActivateSkill { get; set; }
    }
}
