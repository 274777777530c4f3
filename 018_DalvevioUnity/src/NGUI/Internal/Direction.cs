/*
 * Reverse and Forward sit at -1 and 1 around Toggle at 0, so the sign gives the direction.
 */
namespace Dalvevio.Unity.NGUI.Internal
{
  public enum Direction
  {
    Reverse = -1,
    Toggle = 0,
    Forward = 1,
  }
}
