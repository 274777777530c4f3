/*
 * Adds a setter by redeclaring Value with new over the inherited read-only property.
 */
namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface IObservableVariable<T> : IObservableValue<T>
  {
    new T Value { get; set; }
  }
}
