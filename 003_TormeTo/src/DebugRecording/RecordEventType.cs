/*
 * Numbers the kinds of events in a debug recording, grouped in numeric ranges.
 */
namespace TormeTo.DebugRecording
{
	/// <summary>
	/// Members without a value take the previous value plus one, e.g. CreationByServer is 11,
	/// Destruction 13, ServerInitAsSlave 102 and DefineEntityPK 10002. Inserting a member into a
	/// run shifts every member after it.
	/// </summary>
	public enum RecordEventType
	{
		ServerConstruction = 1,
		CreationByUser = 10,
		CreationByServer,
		CreationByClient,
		Destruction,
		CallFieldEvent = 20,
		EntityRoundMove,
		ClientInterest = 30,
		ClientUnInterest,
		SendEntityIntroduction = 39,
		EntityIdChange = 40,
		SetVersionInfo = 60,
		ServerInitAsSingle = 100,
		ServerInitAsMaster,
		ServerInitAsSlave,
		ServerStartListenForClients,
		ServerStopListenForClients,
		ServerCloudReady = 110,
		ServerCloudFailed,
		ServerDiscovered = 120,
		ServerLost,
		ServerShutdownStart = 130,
		ServerShutdownComplete,
		ClientAccepted = 200,
		ClientDisconnected,
		CallHandlerStart = 500,
		CallHandlerEnd,
		ClientConnectEvent = 600,
		ClientDisconnectEvent,
		DefineEntityType = 10000,
		DefineEntityField,
		DefineEntityPK,
		SendToClient = 1000,
		SendToServer,
		ReceiveFieldEvent = 1100,
		LogEntry = 3000
	}
}
