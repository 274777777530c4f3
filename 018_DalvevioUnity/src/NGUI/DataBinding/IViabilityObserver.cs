/*
 * Receives an item becoming viable or unviable; contravariant in T.
 */
namespace Dalvevio.Unity.NGUI.DataBinding
{
  public interface IViabilityObserver<in T>
  {
    void ItemBecameViable(T item);
    void ItemBecameUnviable(T item);
  }
}
