/*
 * Notified with a field id and a MessageWriter when an active field is set.
 */
using TormeTo.Protocol;
namespace TormeTo.Designed
{
	public interface IActiveComplexTypeOwner
	{
		void onActiveFieldSet(int fieldId, MessageWriter writer, bool intern);
	}
}
