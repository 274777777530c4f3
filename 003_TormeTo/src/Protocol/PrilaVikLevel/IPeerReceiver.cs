/*
 * Raw field-data update for a numbered peer object.
 */
using TormeTo.DataTypes;
namespace TormeTo.Protocol.PrilaVikLevel
{
	public interface IPeerReceiver
	{
		void onPeerObjectDataUpdate(ulong param, uint Object__, ushort Field__, RawData Data__);
	}
}
