/*
 * Callbacks raised while reading a debug recording, one for each kind of recorded event. Each
 * callback gets the reader, so a handler can look up its name, event time, thread and entity
 * definitions.
 */
using TormeTo.Logging;
using TormeTo.Protocol;
namespace TormeTo.DebugRecording
{
	public interface IDebugReaderEvents
	{
		/// <summary>
		/// The three creation callbacks differ only in where the entity came from: no origin, the
		/// sending server's id, or the sending client's id.
		/// </summary>
		void onEntityCreationByUser(IDebugReader reader, ulong entityId, ushort typeId, MessageReader data);
		void onEntityCreationByServerStream(IDebugReader reader, ulong entityId, ushort typeId, MessageReader data, uint serverId);
		void onEntityCreationByClientStream(IDebugReader reader, ulong entityId, ushort typeId, MessageReader data, ulong clientId);
		void onEntityDestruction(IDebugReader reader, ulong entityId);
		/// <summary>
		/// Carries both the old id and the new id of the same entity.
		/// </summary>
		void onEntityIdChange(IDebugReader reader, ulong entityId, ulong entityIdNew);
		void onFieldEvent(IDebugReader reader, ulong entityId, ushort fieldId, MessageReader data, long eventId);
		void onEntityClientInterest(IDebugReader reader, ulong entityId, ulong clientId);
		void onEntityClientUnInterest(IDebugReader reader, ulong entityId, ulong clientId);
		void onServerInitAsSingle(IDebugReader reader);
		void onServerInitAsMaster(IDebugReader reader, string publicClientAddress, string serverToServerAddress, string masterListenAddress);
		void onServerInitAsSlave(IDebugReader reader, string publicClientAddress, string serverToServerAddress, string masterAddress);
		void onServerStartListenForClients(IDebugReader reader, string address);
		void onServerStopListenForClients(IDebugReader reader);
		void onServerShutdownStart(IDebugReader reader);
		void onServerShutdownComplete(IDebugReader reader);
		void onCloudReady(IDebugReader reader, uint serverId, ulong entityId, long eventId);
		void onServerDiscovered(IDebugReader reader, uint serverId, ulong entityId);
		void onServerLost(IDebugReader reader, uint serverId);
		void onClientConnected(IDebugReader reader, ulong clientId, ulong entityId, long eventId);
		void onClientDisconnected(IDebugReader reader, ulong clientId, long eventId);
		void onCloudFailed(IDebugReader reader, string reason, long eventId);
		void onServerConstructed(IDebugReader reader, byte roleId);
		void onSetVersion(IDebugReader reader, string version, string hash);
		/// <summary>
		/// Handler start and end each carry a long event id, as do the field, round, send and
		/// connection callbacks.
		/// </summary>
		void onHandlerStart(IDebugReader reader, long eventId);
		void onHandlerEnd(IDebugReader reader, long eventId);
		void onEntityRoundMove(IDebugReader reader, ulong entityId, int round, long eventId);
		void onSendToClient(IDebugReader reader, long eventId, ulong clientId);
		void onSendToServer(IDebugReader reader, long eventId, uint serverID);
		/// <summary>
		/// Like onFieldEvent, but also names the sending server and the sending client.
		/// </summary>
		void onReceiveFieldEvent(IDebugReader reader, ulong entityId, ushort fieldId, MessageReader data, long eventId, uint serverSender, ulong clientSender);
		void onLogEntry(IDebugReader reader, LogLevel level, string msg, string ns);
		/// <summary>
		/// These last three take the concrete DebugReader rather than IDebugReader, so an
		/// implementation must reference that class.
		/// </summary>
		void onClientConnectEvent(DebugReader debugReader, ulong clientId, ulong entityId, long eventId);
		void onClientDisconnectEvent(DebugReader debugReader, long eventId);
		/// <summary>
		/// Gives both the introducing side and the target side as a client id plus a server id.
		/// </summary>
		void onSendEntityIntroduction(DebugReader debugReader, ulong intro_Client, uint intro_Server, ulong entityId, ulong target_Client, uint target_Server);
	}
}
