/*
 * Lets a complex value apply its field data read from a MessageReader.
 */
using TormeTo.Protocol;
namespace TormeTo.Designed
{
	public interface IActiveComplexType
	{
		void onActiveFieldReceive(MessageReader reader);
	}
}
