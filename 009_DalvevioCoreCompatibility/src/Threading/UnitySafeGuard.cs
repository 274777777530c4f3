namespace Dalvevio.Core.Compatibility.Threading {
    using System;

    /// <summary>
    /// Refuses features that block or run callbacks off the main thread when they are used on the
    /// engine's main thread, where they would freeze or break the game. That thread is known by the
    /// engine's own SynchronizationContext being current on it.
    /// </summary>
    public static class UnitySafeGuard {
        private const string ENGINE_CONTEXT = "UnityEngine.UnitySynchronizationContext";

        public static bool IsOnEngineMainThread {
            get {
                var current = System.Threading.SynchronizationContext.Current;
                return current != null && current.GetType().FullName == ENGINE_CONTEXT;
            }
        }

        /// <summary>
        /// Throws NotSupportedException naming the feature when called on the engine's main thread.
        /// </summary>
        public static void Verify(string feature) {
            if (IsOnEngineMainThread) {
                throw new NotSupportedException(string.Format("{0} is not supported on the Unity main thread.", feature));
            }
        }
    }
}
