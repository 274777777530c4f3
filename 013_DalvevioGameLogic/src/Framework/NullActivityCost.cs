/*
 * Cost that is always affordable and deducts nothing, so activities without a real cost never fail
 * on it.
 */
namespace Dalvevio.GameLogic.Framework
{
    public sealed class NullActivityCost<T> : IActivityCost<T> where T : class
    {
        public bool IsFulfilledBy(T testee)
        {
            return CanBeAffordedBy(testee);
        }

        public bool CanBeAffordedBy(T context)
        {
            return true;
        }

        public void DeductFrom(T context)
        {
            
        }
    }
}
