/*
 * Outlines and marks as hovered every entity with a targetable occupation on a grid cell, reusing
 * the shared outline colouring. Each valid Highlight call first clears the outlines and hover
 * flags from the previous call. It then looks each occupant up in the visual entity registry,
 * since only registered occupants get an outline. Initialize and Dispose do nothing.
 */
#region

using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using UnityEngine;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

#endregion

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class WorldObjectTileHighlighter : AnOutlineHighlighter, IPositionHighlighter
    {
        private readonly IVisualEntityRegistry mRegistry;

        public WorldObjectTileHighlighter(
            IActiveEntity activeEntity,
             IVisualEntityRegistry visualEntityRegistry,
            Dictionary<VisualEntityOutlineCase, Color> colorTable,
            TeamInfoComponent teamInfoComponent)
            : base(activeEntity, colorTable, teamInfoComponent)
        {
            mRegistry = visualEntityRegistry;
        }

        public void Dispose()
        {

        }

        public bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
        {
            // An off-grid position returns false without clearing, so outlines from the last valid
            // cell remain.
            if (grid.IsPositionOnGrid(cellPosition) == false)
            {
                return false;
            }

            // The result is true for any on-grid cell, even one with no occupants or no registered
            // visuals.
            Clear();
            var cell = grid[cellPosition];

            var targetableOccupations = cell.GetEntitiesWithTargetableOccupation();

            foreach (var entity in targetableOccupations)
            {
                IVisualEntity visualEntity;

                if (mRegistry.TryGet(entity.Id, out visualEntity))
                {
                    Color color = GetColorForHighlightedEntity(visualEntity);
                    AddOutline(visualEntity, color);
                    visualEntity.EntityViewModel.SetIsHovered(true);
                }
            }
            return true;
        }

        public void Initialize(ISelection selection)
        {

        }

        /// <summary>
        /// This undoes the SetIsHovered(true) from Highlight for each entity as its outline is
        /// removed.
        /// </summary>
        protected override void OnClearEntity(IVisualEntity entity)
        {
            base.OnClearEntity(entity);

            entity.EntityViewModel.SetIsHovered(false);
        }
    }
}
