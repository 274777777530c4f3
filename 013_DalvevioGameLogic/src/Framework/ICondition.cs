/*
 * Predicate contract telling whether a reference-type testee fulfils the condition.
 */
namespace Dalvevio.GameLogic.Framework
{
	public interface ICondition<in T> where T : class
	{
		bool IsFulfilledBy(T testee);
	}
}
