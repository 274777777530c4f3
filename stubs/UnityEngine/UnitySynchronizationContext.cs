// Stand-in for the Unity engine's main-thread SynchronizationContext (UnityEngine.UnitySynchronizationContext):
// the player loop makes it current on the thread that runs the frames and the scripts' messages; what
// is posted to it from any thread runs on that thread at the start of the next frame.
using System.Threading;

namespace UnityEngine
{
    internal sealed class UnitySynchronizationContext : SynchronizationContext
    {
        internal static readonly UnitySynchronizationContext Main = new UnitySynchronizationContext();

        public override void Post(SendOrPostCallback d, object state)
        {
            PlayerLoop.AtNextFrame(() => d(state));
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        /// <summary>Makes this context current on the calling thread and returns the one it replaces.</summary>
        internal static SynchronizationContext Enter()
        {
            var outside = Current;
            SetSynchronizationContext(Main);
            return outside;
        }
    }
}
