/*
 * Receiver for the other side of the PrilaVik-level protocol. It handles initialisation with
 * synced time, server id and own entity id, id replacement, entity introductions, field events,
 * ownership changes, searchable answers, id ranges, NTP answers and pong.
 */
using TormeTo.DataTypes;
using TormeTo.Protocol.APlayLevel;
namespace TormeTo.Protocol.PrilaVikLevel
{
	public interface IAPServerReceiver
	{
		void onInitialized(APDateTime SyncedTime__, uint ServerId__, ulong YourEntityId__);
		void onReplacedEntityId(ulong oldId__, ulong newId__);
		void onUnsubscribeRecursive(ulong Entity__);
		void onIntroduceSharedEntity(ulong Entity__, ushort Type__, RawData Data__);
		void onRoundFinished(ulong Entity__, int round__);
		void onSharedFieldEvent(ulong Entity__, ushort Field__, RawData Data__);
		void onReturnMessage(uint ReturnId__, RawData Data__);
		void onSharedEntitySetOwner(ulong Entity__, ushort Type__);
		void onSharedEntityRemoveOwner(ulong Entity__);
		void onRequestSearchableAnswer(ushort Type__, string Key__, ulong Result__);
		void onIntroduceIdRange(EntityIdRange Range__);
		void onNTPAnswer(APDateTime T1__, APDateTime T2__);
		void onPong();
	}
}
