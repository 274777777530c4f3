/*
 * Tween element: Play takes a forward flag, with Reset, Stop and a Finished callback event.
 */
using Dalvevio.Unity.NGUI.Internal;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicElements
{
  public interface ILogicTweener : ILogicElement
  {
    event EventDelegate.Callback Finished;

    void Play(bool forward);
    void Reset();
    void Stop();
  }
}
