using Dalvevio.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Events {
    /// <summary>
    /// Raised when an entity makes a noise at a tile position. Radius is the reach or volume, in
    /// the same units as Position.
    /// </summary>
    public class NoiseEvent : IEvent {
        /// <summary>
        /// Gets the noise producing entity
        /// </summary>
        public Entity Source;

        /// <summary>
        /// Gets the radius/volume of the noise
        /// </summary>
        public int Radius;

        /// <summary>
        /// Gets the position of the noise
        /// </summary>
        public IntVector2D Position;

        /// <summary>
        /// Gets the type of the noise
        /// </summary>
        public NoiseType Type;
        /// <summary>
        /// Identifier of this noise. Nothing shown here assigns it.
        /// </summary>
        public int Id;
    }
}
