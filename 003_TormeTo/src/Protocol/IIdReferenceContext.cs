/*
 * Converts a ulong reference id into the id this context uses.
 */
namespace TormeTo.Protocol
{
	public interface IIdReferenceContext
	{
		ulong ConvertReferenceToContext(ulong id);
	}
}
