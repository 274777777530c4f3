namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map.Debugging
{
    using System.Collections.Generic;

    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;

    /// <summary>
    /// Helper for Debug Events of Detection systems
    /// </summary>
    public static class DetectionSystemDebugEvents
    {
        #region Static Fields

        /// <summary>
        /// All listeners
        /// </summary>
        private static readonly List<IDetectionSystemDebugEventListener> sListener = 
            new List<IDetectionSystemDebugEventListener>();

        #endregion

        public enum StartUpdateType
        {
            UpdateAll
        }

        #region Public Methods and Operators

        /// <summary>
        /// Register a listener
        /// </summary>
        /// <param name="listener">
        /// The listener.
        /// </param>
        public static void RegisterListener(IDetectionSystemDebugEventListener listener)
        {
            // Each listener is registered at most once, so a duplicate registration does not cause
            // duplicate callbacks.
            if (!sListener.Contains(listener))
            {
                sListener.Add(listener);
            }
        }

        /// <summary>
        /// remove a listener
        /// </summary>
        /// <param name="listener">
        /// The listener.
        /// </param>
        public static void UnregisterListener(IDetectionSystemDebugEventListener listener)
        {
            // Removing a listener that was never registered does nothing.
            sListener.Remove(listener);
        }

        /// <summary>
        /// Tell the listeners that an update was started
        /// </summary>
        /// <param name="updateType">
        /// The update Type
        /// </param>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void StartUpdate(StartUpdateType updateType)
        {
            // A listener that registers or unregisters during this callback modifies the list
            // while it is being enumerated, and the enumeration throws.
            foreach (var listener in sListener)
            {
                listener.StartDetection(updateType);
            }
        }

        /// <summary>
        /// Tell the listeners that the update was finished
        /// </summary>
        /// <param name="changes">
        /// The calculated changes.
        /// </param>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void FinishedUpdate(PerceptionChanges[] changes)
        {
            foreach (var listener in sListener)
            {
                listener.FinishedUpdate(changes);
            }
        }

        #endregion
    }
}
