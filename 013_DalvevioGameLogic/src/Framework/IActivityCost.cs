/*
 * Cost contract: a condition on a context that can also check affordability and deduct itself.
 */
namespace Dalvevio.GameLogic.Framework
{
	public interface IActivityCost<in T> : ICondition<T> where T : class
	{
		bool CanBeAffordedBy(T context);
		void DeductFrom(T context);
	}
}
