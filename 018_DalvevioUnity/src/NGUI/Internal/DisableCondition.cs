/*
 * Uses the same -1, 0 and 1 values as Direction, so DisableAfterReverse equals
 * (int)Direction.Reverse.
 */
namespace Dalvevio.Unity.NGUI.Internal
{
  public enum DisableCondition
  {
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1,
  }
}
