/*
 * Declares the contracts between the client's participant classes and the APlay communication
 * layer. IAPlayContainment is the hub. It exposes the game-client and meta-gameplay adapters and
 * creates mission adapters. InitializeMetaGameplay takes the account object, the meta-gameplay
 * object and the meta-gameplay data together. The small interfaces let a contained object receive
 * its connection, join or abort a mission, or be given its communication object.
 */
using System;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.Client.Interfaces.APlayLibraries.Containment
{
	public interface IContainedGameClientConnection
	{
		void ConnectRejected(string reason);
		void SetGameClientConnection(IGameClientConnection clientObject);
	}

	public interface IAccountCommunicationAdapter
	{
		void JoinMission(int numberOfPlayers, int numberOfTeams, int preferredTeam);
		void AbortJoinMission();
		event EventHandler<Events.MissionInstanceReceivedEventArgs> OnMissionInstanceReceived;
		event EventHandler<Events.WelcomeEventArgs> OnLogin;
	}

	public interface IContainedMetaGameplayCommunication
	{
		void Init(IMetaGameplayCommunicationObject communicationObject);
	}

	public interface IAPlayContainment
	{
		/// <summary>
		/// the interface that the participant classes use to communicate with the APlay layer
		/// </summary>
		IGameClientCommunicationAdapter GameClientCommunicationAdapter { get; }

		IMetaGameplayCommunicationAdapter MetaGameplayCommunicationAdapter { get; }

		IContainedGameClientConnection ClientCommunication { get; }
		/// <summary>
		/// Returns the mission-level adapter for the given MissionInfo. The routing and start
		/// members it offers are declared on IMissionCommunicationAdapter.
		/// </summary>
		IMissionCommunicationAdapter CreateMissionCommunicationAdapter(MissionInfo missionInfo);
		void InitializeMetaGameplay(
			IAccountCommunicationObject accountCommunicationObject, IMetaGameplayCommunicationObject metaGameplayCommunicationObject,
			MetaGameplayData metaGameplayData);

		void RejectLogin();

		event Action RejectedLogin;
	}
}
