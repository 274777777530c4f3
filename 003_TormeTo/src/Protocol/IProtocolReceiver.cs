namespace TormeTo.Protocol
{
	/// <summary>
	/// Marks the generated receivers that decode one protocol's messages from a MessageReader and
	/// call the matching method of their handler interface.
	/// </summary>
	public interface IProtocolReceiver
	{
	}
}
