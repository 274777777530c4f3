/*
 * MissionCommunicationAdapter turns mission actions into calls on the command channel, and each
 * call names the bound client connection as its issuer. Start and turn-time reports go through the
 * gameworld channel instead. Turn-consuming commands first record the used turn time under the
 * client's APlayEntityId, but only once a statistics setter has been supplied.
 * SetCommunicationTargets moves both channels onto new targets and carries the gameworld command
 * buffer across.
 */
using System;

using RENSAREN.Client.Interfaces.APlayLibraries;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;

namespace RENSAREN.Client.APlayIntegration.Adapter
{
	public class MissionCommunicationAdapter : IMissionCommunicationAdapter
	{
		private readonly IGameworldCommunicationObject mGameworldChannel;
		private readonly IMissionInstanceCommunicationObject mMissionInstanceChannel;
		private readonly IMissionCommandCommunicationObject mCommandChannel;
		private readonly IGameClientConnection mGameClient;

		/// <summary>
		/// This stays null until SetMatchStatisticsSetter is called, and commands are then sent
		/// without recording turn time. Passing null turns recording off again.
		/// </summary>
		private IMatchStatisticsSetter	mMatchStatisticsSetter = null;

		public MissionCommunicationAdapter(IGameworldCommunicationObject gameworldChannel, 
			IMissionInstanceCommunicationObject missionInstanceChannel, IMissionCommandCommunicationObject commandChannel,
			IGameClientConnection gameClient)
		{
			mGameworldChannel = gameworldChannel;
			mMissionInstanceChannel = missionInstanceChannel;
			mCommandChannel = commandChannel;
			mGameClient = gameClient;
		}

		public void Start()
		{
			// This reaches whichever gameworld target is current, which is the new one after
			// SetCommunicationTargets.
			mGameworldChannel.CommunicationTarget.Start();
		}

		public void SetMatchStatisticsSetter(IMatchStatisticsSetter matchStatisticsSetter)
		{
			mMatchStatisticsSetter = matchStatisticsSetter;
		}

		public void SendTurnTime(ulong ownPlayerId, float currentTime)
		{
			// This goes through the gameworld channel and records nothing in the statistics
			// setter.
			mGameworldChannel.SendTurnTime(ownPlayerId, currentTime);
		}

		public void SendMissionReady()
		{
			mCommandChannel.MissionReady(mGameClient);
		}

		public void SpawnAgent(int templateID, IntVector2D targetPosition, int turnTimeUsed, ulong skinID)
		{
			// The statistic is set before the command is sent. For example, turnTimeUsed 12 is
			// stored for this client's entity id and then sent with the spawn.
			if (mMatchStatisticsSetter != null) mMatchStatisticsSetter.SetTurnTime(mGameClient.APlayEntityId, turnTimeUsed);
			// The target vector is split into separate X and Y arguments for the channel.
			mCommandChannel.SpawnAgent(mGameClient, templateID, targetPosition.X, targetPosition.Y, turnTimeUsed, skinID);
		}

		public void FollowPath(int agentId, IntVector2D targetPosition, int turnTimeUsed)
		{
			if (mMatchStatisticsSetter != null) mMatchStatisticsSetter.SetTurnTime(mGameClient.APlayEntityId, turnTimeUsed);
			mCommandChannel.FollowPath(mGameClient, agentId, targetPosition.X, targetPosition.Y, turnTimeUsed);
		}

		public void LeaveMission()
		{
			// Leave, surrender and tutorial skip take no turn time, so they record no statistic.
			mCommandChannel.LeaveMission(mGameClient);
		}

		public void SurrenderMission()
		{
			mCommandChannel.SurrenderMission(mGameClient);
		}

		public void SkipTutorialMission()
		{
			mCommandChannel.SkipTutorialMission(mGameClient);
		}

        public void ActivateAgentTargetedActiveSkill(int skillId, int agentId, int targetAgentId, int turnTimeUsed)
        {
			if (mMatchStatisticsSetter != null) mMatchStatisticsSetter.SetTurnTime(mGameClient.APlayEntityId, turnTimeUsed);
			mCommandChannel.ActivateAgentTargetedActiveSkill(mGameClient, skillId, agentId, targetAgentId, turnTimeUsed);
        }
        /// <summary>
        /// Unlike the other skill methods, this one takes the target as raw X and Y integers.
        /// </summary>
        public void ActivatePositionTargetedActiveSkill(int skillId, int agentId, int targetPositionX, int targetPositionY, int turnTimeUsed)
        {
			if (mMatchStatisticsSetter != null) mMatchStatisticsSetter.SetTurnTime(mGameClient.APlayEntityId, turnTimeUsed);
			mCommandChannel.ActivatePositionTargetedActiveSkill(mGameClient, skillId, agentId, targetPositionX, targetPositionY, turnTimeUsed);
        }

        public void ActivateAreaActiveSkill(int skillId, int agentId, IntVector2D targetPosition, int turnTimeUsed)
        {
			if (mMatchStatisticsSetter != null) mMatchStatisticsSetter.SetTurnTime(mGameClient.APlayEntityId, turnTimeUsed);
			mCommandChannel.ActivateAreaActiveSkill(mGameClient, skillId, agentId, targetPosition.X, targetPosition.Y, turnTimeUsed);
        }

        public void EndTurn(bool wasForcedByTurnTimer, int turnTimeUsed)
        {
			if (mMatchStatisticsSetter != null) mMatchStatisticsSetter.SetTurnTime(mGameClient.APlayEntityId, turnTimeUsed);
			mCommandChannel.EndTurn(mGameClient, wasForcedByTurnTimer, turnTimeUsed);
        }

        /// <summary>
        /// This is the same id under which turn times are recorded.
        /// </summary>
        public ulong PlayerID { get { return mGameClient.APlayEntityId; } }

		/// <summary>
		/// The current gameworld target must not be null, because its CommandBuffer is read before
		/// the swap.
		/// </summary>
		public void SetCommunicationTargets(IGameworldCommunicationTarget gameworldCommunicationTarget,
			IMissionInstanceCommunicationTarget missionInstanceCommunicationTarget)
		{
			// Bei nem Connection switch will das Spiel die Gameworld- bzw. MissionInstance-Objekte neu haben.
			// Daher schicken wir dem neuen Objekt den aktuellen Buffer-State, damit nicht doppelte / fehlende Commands ankommen
			gameworldCommunicationTarget.AppendCommandBuffer(mGameworldChannel.CommunicationTarget.CommandBuffer);
			
			// Und ziehen die Kommunications-Targets um
			mGameworldChannel.CommunicationTarget = gameworldCommunicationTarget;
			// The mission instance target is replaced without any buffer handoff.
			mMissionInstanceChannel.CommunicationTarget = missionInstanceCommunicationTarget;
		}
    }
	
}
