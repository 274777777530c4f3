/*
 * Describes what the mouse pointer is over at one moment: its screen position plus either a grid
 * cell with an optional entity, a world-map graph node with an optional meta-agent, or nothing.
 * The private constructor means instances come only from the three factory methods, and each
 * leaves the properties it does not set at their defaults. Equality compares the flags and the GUI
 * check result by value, and the cell, entity, node and entity cell by reference. ScreenPosition
 * is ignored, so pointer moves within the same cell and entity compare as equal.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NodeGraph;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Visualization.Picker
{
    public class PointerPosition : IEquatable<PointerPosition>
    {
        public Vector2D ScreenPosition { get; private set; }

        public bool IsOnGrid { get; private set; }

        public bool IsOnWorldMap { get; private set; }

        public IGraphNode GraphNode { get; private set; }

        public IRuntimeGridCell Cell { get; private set; }

        public IGenericVisualEntity VisualEntity { get; private set; }

        public IRuntimeGridCell EntityPositionCell { get; private set; }

        public OverGuiCheckResult OverGuiCheckResult { get; private set; }

        /// <summary>
        /// Off-grid and world-map positions report IntVector2D.InvalidVector instead of throwing.
        /// </summary>
        public IntVector2D CellCoordinate => Cell == null ? IntVector2D.InvalidVector : Cell.Position;

        private PointerPosition() { }

        public bool Equals(PointerPosition other)
        {
            return other != null &&
                   IsOnGrid == other.IsOnGrid &&
                   IsOnWorldMap == other.IsOnWorldMap &&
                   ReferenceEquals(Cell, other.Cell) &&
                   ReferenceEquals(VisualEntity, other.VisualEntity) &&
                   ReferenceEquals(GraphNode, other.GraphNode) &&
                   ReferenceEquals(EntityPositionCell, other.EntityPositionCell) &&
                   OverGuiCheckResult == other.OverGuiCheckResult;
        }

        /// <summary>
        /// Recording the over-GUI result makes a GUI-covered position unequal to a plain off-grid
        /// one, so trackers see a change when the pointer enters or leaves the GUI.
        /// </summary>
        public static PointerPosition IsNotOnGrid(Vector2D screenPosition, OverGuiCheckResult overGuiCheckResult = OverGuiCheckResult.NotOverGui)
            => new PointerPosition { ScreenPosition = screenPosition, IsOnGrid = false, IsOnWorldMap = false, OverGuiCheckResult = overGuiCheckResult };

        /// <summary>
        /// OverGuiCheckResult is left at the enum's default value here.
        /// </summary>
        public static PointerPosition Create(Vector2D screenPosition, IRuntimeGridCell cell, IVisualEntity entity, IRuntimeGridCell entityPositionCell)
            => new PointerPosition { ScreenPosition = screenPosition, IsOnGrid = true, Cell = cell, VisualEntity = entity, EntityPositionCell = entityPositionCell };

        /// <summary>
        /// World-map positions have no Cell, so CellCoordinate is InvalidVector and IsOnGrid stays
        /// false.
        /// </summary>
        public static PointerPosition Create(Vector2D screenPosition, IGraphNode graphNode, IVisualMetaAgentEntity visualMetaAgentEntity)
            => new PointerPosition { ScreenPosition = screenPosition, IsOnWorldMap = true, GraphNode = graphNode, VisualEntity = visualMetaAgentEntity };
    }
}
