/*
 * Round-based entity callbacks: round moved, event triggered with raw data, and round finished.
 */
using TormeTo.DataTypes;
namespace TormeTo.Entities
{
	public interface IRoundBasedEntityReceiver
	{
		void onCallExternRoundMovedHandler();
		void onTriggerRoundBasedEvent(ushort p, RawData rawData, ulong Sender);
		void onRoundFinished();
	}
}
