/*
 * Turns contouring cells into painted outline segments: it selects a painter in the repository,
 * either the default one or one chosen by name, then maps each cell's grid position to world
 * coordinates and passes it with the cell index to that painter.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.Visualization.Picker.MarchingSquares;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Map;
using RENSAREN.UnityCommons.Interfaces;
using System.Linq;

namespace RENSAREN.Client.Visualization.Picker.MarchingSquares
{
    public class ContouringGridVisualizer : Interfaces.Visualization.Picker.MarchingSquares.IContouringGridVisualizer
    {
        private readonly IOutlinePainterRepository mContourPainterRepository;
        private readonly IGridCoordinateMapper mGridCoordinateMapper;

        public ContouringGridVisualizer(IOutlinePainterRepository contourPainterRepository, IGridCoordinateMapper gridCoordinateMapper)
        {
            mContourPainterRepository = contourPainterRepository;
            mGridCoordinateMapper = gridCoordinateMapper;
        }

        public void VisualizeDefault(IEnumerable<ContouringCell> cells)
        {
            mContourPainterRepository.SetDefaultPainter();
            Visualize(cells);
        }

        public void Visualize(IEnumerable<ContouringCell> cells, string contourName)
        {
            mContourPainterRepository.SetPainter(contourName);
            Visualize(cells);
        }

        private void Visualize(IEnumerable<ContouringCell> cells)
        {
            // Index 0 means no sampled corner is in the set and 15 means all are, so no boundary
            // runs through the cell; the painter's name table has no entry for either.
            foreach (ContouringCell cell in cells.Where(cell => !IsCellIndexEmpty(cell)))
            {
                var worldPosition = mGridCoordinateMapper.MapToWorldCoordinates(cell.Position);
               mContourPainterRepository.CurrentPainter.Paint(worldPosition, cell.CellIndex);
            }
        }

        public void Clear()
        {
            // Only the painter that is current at this moment is cleared, so callers must clear
            // before switching painters.
            mContourPainterRepository.CurrentPainter.Clear();
        }

        private static bool IsCellIndexEmpty(ContouringCell cell)
        {
            return cell.CellIndex == 0 || cell.CellIndex == 15;
        }
    }
}
