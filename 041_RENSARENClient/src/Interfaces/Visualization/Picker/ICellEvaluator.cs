/*
 * Derives spawn positions from a set of start positions, a cell area and an int movement range,
 * and returns them as a cell position set.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.Interfaces.Visualization.Picker
{
    public interface ICellEvaluator
    {
        ICellPositionSet GetSpawnPositions(ICellPositionSet startPositions, ICellArea cellArea, int movementRange);
    }
}
