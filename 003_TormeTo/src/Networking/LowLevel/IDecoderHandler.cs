/*
 * Called with each byte array a decoder produces.
 */
namespace TormeTo.Networking.LowLevel
{
	public interface IDecoderHandler
	{
		void onDecoded(byte[] p);
	}
}
