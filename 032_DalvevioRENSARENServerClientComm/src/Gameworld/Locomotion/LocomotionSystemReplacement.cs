/*
 * Swaps a gameworld's locomotion system for the span of a using block and puts the previous one
 * back on Dispose.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion
{
    using System;

    /// <summary>
    /// Helper class to temporarily replace the locomotion system.
    /// </summary>
    public class LocomotionSystemReplacement : IDisposable
    {
        private readonly IGameworldInstance mInstance;

        private readonly ILocomotionSystem mOriginalLocomotionSystem;

        public LocomotionSystemReplacement(IGameworldInstance instance, ILocomotionSystem replacement)
        {
            this.mInstance = instance;
            // The original is captured before the assignment below, otherwise Dispose would
            // restore the replacement. Nested replacements unwind correctly only when disposed in
            // reverse order.
            this.mOriginalLocomotionSystem = instance.LocomotionSystem;
            this.mInstance.LocomotionSystem = replacement;
        }

        public void Dispose()
        {
            this.mInstance.LocomotionSystem = this.mOriginalLocomotionSystem;
        }
    }
}
