/*
 * Implements the gameworld communication target so that every member throws NotSupportedException,
 * including both accessors of OnActivateSkill and the PlayerID getter. Starting, stopping, leaving
 * a mission or activating a skill through this type fails at once.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication
{
    public class DefaultGameworldCommunicationTarget : IGameworldCommunicationTarget
    {
        /// <summary>
        /// Even assigning a callback throws, so code that wires OnActivateSkill on each target it
        /// receives must not be handed this type.
        /// </summary>
        public Action<int> OnActivateSkill
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public void Stop()
        {
            throw new NotSupportedException();
        }

        public void LeaveMission(int[] participantIds)
        {
            throw new NotSupportedException();
        }

        public void ActivateActiveSkill(int skillId, ITriggerActivityContext activityContext, int agentId, int targetPositionX, int targetPositionY, Entity targetEntity, Entity executingEntity, int targetAreaId, SeedPackage seedPackage, int expectedCommandCounter)
        {
            throw new NotSupportedException();
        }

        public void Start()
        {
            throw new NotSupportedException();
        }

        public int PlayerID
        {
            get
            {
                throw new NotSupportedException();
            }
        }
    }
}
