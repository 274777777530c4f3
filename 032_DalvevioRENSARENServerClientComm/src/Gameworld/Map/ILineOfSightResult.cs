/*
 * Outcome of a line-of-sight evaluation: whether it is satisfied, the grid links it crossed,
 * side-step details (left and right flags, wall direction, step direction), one or more source
 * positions and the target position.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public interface ILineOfSightResult
    {
        bool IsSatisfied { get; }

        List<IRuntimeGridLink> Links { get; }

        bool IsLeftSideStep { get; }

        bool IsRightSideStep { get; }

        bool IsSideStep { get; }

        DirectionType SideStepWallDirection { get; }

        IEnumerable<IntVector2D> SourcePositions { get; }

        IntVector2D TargetPosition { get; }

        IntVector2D SideStepDirection { get; }

        /// <summary>
        /// The positions list is passed by ref, so an implementation can replace the caller's list
        /// as well as fill it.
        /// </summary>
        LineOfSightResultHeight.DebugInfo CreateDebugWorldLinks(ref List<LosWorldPosition> positions);
    }
}
