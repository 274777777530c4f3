/*
 * Contract for a tween that can play forward or backward, be reset, and report completion through
 * Finished.
 */
using Dalvevio.Unity.NGUI.Internal;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
    public interface ITweenerLogicConnectionComponent
    {
        void Play(bool forward);

        event EventDelegate.Callback Finished;

        void ResetTween();
    }
}
