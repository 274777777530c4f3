/*
 * Receiver for one side of the PrilaVik-level protocol. It handles hello with version, protocol
 * hash and role, shared and static field events, return messages, subscriptions, entity,
 * searchable and id-range requests, ping and recorded events.
 */
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel;
namespace TormeTo.Protocol.PrilaVikLevel
{
	public interface IAPClientReceiver
	{
		void onHello(string APVersion__, string ProtocolHash__, byte Role__);
		void onSharedFieldEvent(ulong Entity__, ushort Field__, RawData Data__);
		void onReturnMessage(uint ReturnId__, uint ServerTarget__, ulong ClientTarget__, RawData Data__);
		void onStaticSharedFieldEvent(ushort TypeId__, ushort Field__, RawData Data__);
		void onSharedEntitySubscribe(ulong Entity__);
		void onSharedEntityUnsubscribe(ulong Entity__);
		void onSharedEntityUnsubscribeAll(ulong Entity__, EntityList SkippedEntities__);
		void onRequestLazyEntity(ulong Entity__);
		void onRequestSearchable(ushort Type__, string Key__);
		void onRequestCreateSharedEntity(ulong Entity__, ushort Type__, RawData Data__);
		void onRequestIdRange();
		/// <summary>
		/// The timestamps follow NTP naming: the request carries T0, and the answer carries T1 and
		/// T2.
		/// </summary>
		void onNTPRequest(APDateTime T0__);
		void onPing();
		void onRecordEvent(RawData Data__);
	}
}
