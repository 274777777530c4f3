/*
 * Two conditions: DoNothing (0) or EnableThenPlay (1).
 */
namespace Dalvevio.Unity.NGUI.Internal
{
  public enum EnableCondition
  {
    DoNothing = 0,
    EnableThenPlay = 1,
  }
}
