/*
 * Adds removal by id or by item to an appendable container.
 */
namespace Dalvevio.GameLogic.Framework
{
	public interface IMutableContainerOfIndentifiables<T> : IAppendableContainerOfIdentifiables<T>
		where T : IIdentifiable
	{
		void Remove(ulong id);
		void Remove(T rhs);
	}
}
