/*
 * Creates an evaluator for one item, given an observer of the same item type.
 */
namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface IViabilityEvaluationFactory<T>
  {
    IViabilityEvaluator<T> CreateViabilityEvaluator(T item, IViabilityObserver<T> observer);
  }
}
