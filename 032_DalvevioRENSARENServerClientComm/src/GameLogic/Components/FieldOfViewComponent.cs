using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// What the owner currently sees through its field of view. FovRange and FovAngle come from
    /// the template; -1 means the field of view systems read them from the status values. The
    /// visible tiles and agents are runtime state, computed for ComputedPosition.
    /// </summary>
    public class FieldOfViewComponent : IInstantiableComponent
    {
        public int FovRange { get; set; } = -1;

        public int FovAngle { get; set; } = -1;

        /// <summary>
        /// The cell VisibleTiles was computed for; InvalidVector until the first computation.
        /// </summary>
        [fsIgnore]
        public IntVector2D ComputedPosition { get; set; } = IntVector2D.InvalidVector;

        /// <summary>
        /// Null until the first computation.
        /// </summary>
        [fsIgnore]
        public HashSet<IntVector2D> VisibleTiles { get; set; }

        [fsIgnore]
        public HashSet<Entity> VisibleAgents { get; } = new HashSet<Entity>();

        /// <summary>
        /// Only range and angle are copied; the new instance has not computed anything yet.
        /// </summary>
        public object Instantiate()
        {
            return new FieldOfViewComponent
            {
                FovRange = FovRange,
                FovAngle = FovAngle
            };
        }
    }
}
