/*
 * Extension methods on IEditableGrid. One measures the distance between two cell positions. The
 * other serializes the whole grid, including its dimensions, cells, tile effects and spawn points,
 * into one XML tree.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Cell;
using RENSAREN.UnityCommons.Interfaces.Gameplay.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public static class EditableGridExtension
    {
        private const string ROOT_ELEMENT_NAME = "Grid";
        private const string WIDTH_ELEMENT_NAME = "Width";
        private const string HEIGHT_ELEMENT_NAME = "Height";
        private const string CELLS_ELEMENT_NAME = "Cells";
        private const string LENGTH_ELEMENT_NAME = "Length";

        /// <summary>
        /// Chebyshev distance: the larger of the two axis differences, so a diagonal step counts as
        /// one. For example, (1,2) to (4,3) gives max(3,1) = 3.
        /// </summary>
        public static int DistanceBetween(this IEditableGrid grid, IntVector2D lhs, IntVector2D rhs)
        {
            return Math.Max(Math.Abs(lhs.X - rhs.X), Math.Abs(lhs.Y - rhs.Y));
        }

        public static XElement ToXElement(this IEditableGrid grid)
        {
            // Builds a Grid root holding Width, Height and Length (the cell length), then Cells,
            // TileEffects, AgentSpawnPoints and CoreSpawnPoints. Each child comes from the item's
            // own ToXElement, in the order the grid enumerates them, and an empty collection
            // yields an empty element.
            return new XElement(ROOT_ELEMENT_NAME,
                                new XElement(WIDTH_ELEMENT_NAME, grid.Width),
                                new XElement(HEIGHT_ELEMENT_NAME, grid.Height),
                                new XElement(LENGTH_ELEMENT_NAME, grid.CellLength),
                                new XElement(CELLS_ELEMENT_NAME, from cell in grid
                                                                 select cell.ToXElement()),
                                new XElement("TileEffects", from tileEffect in grid.TileEffects
                                                            select tileEffect.ToXElement()),
                                new XElement("AgentSpawnPoints", from spawnPoint in grid.AgentSpawnPoints
                                                                 select spawnPoint.ToXElement()),
                                new XElement("CoreSpawnPoints", from spawnPoint in grid.CoreSpawnPoints
                                                                select spawnPoint.ToXElement()));
        }
    }
}
