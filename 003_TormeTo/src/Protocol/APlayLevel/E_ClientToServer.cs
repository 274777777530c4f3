namespace TormeTo.Protocol.APlayLevel
{
	/// <summary>
	/// Type numbers of the client to server messages that APClientSender writes and
	/// APClientReceiver reads.
	/// </summary>
	public enum E_ClientToServer : ushort
	{
		Hello = 0,
		SharedFieldEvent = 1,
		ReturnMessage = 2,
		StaticSharedFieldEvent = 3,
		SharedEntitySubscribe = 4,
		SharedEntityUnsubscribe = 5,
		SharedEntityUnsubscribeAll = 6,
		RequestLazyEntity = 7,
		RequestSearchable = 8,
		RequestCreateSharedEntity = 9,
		RequestIdRange = 10,
		NTPRequest = 11,
		Ping = 12,
		RecordEvent = 13
	}
}
