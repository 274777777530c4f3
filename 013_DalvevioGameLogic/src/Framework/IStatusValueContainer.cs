/*
 * Appendable container of status values that also offers a single Reset call.
 */
namespace Dalvevio.GameLogic.Framework
{
	public interface IStatusValueContainer : IAppendableContainerOfIdentifiables<IStatusValue>
	{
		void Reset();
	}
}
