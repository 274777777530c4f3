/*
 * Produces a new object from this one; callers cast the result.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons
{
  public interface IInstantiable
  {
    object Instantiate();
  }
}
