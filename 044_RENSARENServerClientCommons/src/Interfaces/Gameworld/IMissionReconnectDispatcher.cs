/*
 * Publishes reconnect attempts, completed reconnects and sent turn times as events, matching three
 * calls on IGameworldCommunicationTarget.
 */
using System;
namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	public interface IMissionReconnectDispatcher
	{
		event EventHandler<PlayerTryingToReconnectMissionEventArgs> OnPlayerTryingToReconnect;

		event EventHandler<PlayerReconnectedMissionEventArgs> OnPlayerReconnected;

		event EventHandler<PlayerSentTurnTimeEventArgs> OnPlayerSentTurnTime;
	}
}
