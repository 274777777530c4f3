/*
 * Describes one level-grid cell beyond the position and id it inherits. It carries its links to
 * other cells, its height, its surface normal and its heights per direction. It also holds its
 * walkability, its audio environment and a height-keyed table of line-of-sight blocking.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using static Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.AudioParameters;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation
{
    public interface IGameGridCell : IGridCell
    {
        IEnumerable<IGameGridLink> Links { get; }
        IHeightData<CellLoSBlockingType> LineOfSightHeightData { get; }
        float Height { get; }
        Vector3D Normal { get; }
        Dictionary<Levelrepresentation.DirectionType, float> CellHeights { get; }
        TailsType AudioEnvironment { get; }
        CellWalkableType Walkability { get; }
    }
}
