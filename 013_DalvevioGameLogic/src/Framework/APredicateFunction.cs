/*
 * Base for a yes-or-no test applied to a single input.
 */
namespace Dalvevio.GameLogic.Framework
{
    public abstract class APredicateFunction<TInput>
    {
        public abstract bool Check(TInput input);
    }
}
